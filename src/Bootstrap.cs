/*
 * Starts the game once from Awake, passing itself as the coroutine runner along with the loading
 * screen, then keeps this object alive across scene loads.
 */
using Assets.Scripts.Infrastructure.EntryPoint;
using Assets.Scripts.Logic.UI.LoadingScreenFolder;
using UnityEngine;

public class Bootstrap : MonoBehaviour, ICoroutineRunner
{
    [SerializeField] private LoadingScreen _loadingScreen;

    private Game _game;
    
    private void Awake()
    {
        RunGame();

        DontDestroyOnLoad(gameObject);
    }

    private void RunGame()
    {
        _game = new Game(this, _loadingScreen);
        _game.Run();
    }
}
