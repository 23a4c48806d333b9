/*
 * Sets up the game's core objects: it creates a service locator and a scene loader, and hands
 * both, together with the coroutine runner, to a new state machine. Run then sets
 * Application.targetFrameRate to 90 and enters BootstrapState.
 */
using Assets.Scripts.Infrastructure.GameStateMachinesFolder;
using Assets.Scripts.Infrastructure.GameStateMachinesFolder.States;
using Assets.Scripts.Infrastructure.Services;
using Assets.Scripts.Logic.UI.LoadingScreenFolder;
using UnityEngine;

namespace Assets.Scripts.Infrastructure.EntryPoint
{
    public class Game
    {
        private SceneLoader _sceneLoader;
        private ServiceLocator _serviceLocator;
        private GameStateMachine _gameStateMachine;

        public Game(ICoroutineRunner coroutineRunner, LoadingScreen loadingScreen)
        {
            _serviceLocator = new ServiceLocator();
            _sceneLoader = new SceneLoader(coroutineRunner, loadingScreen);
            // The state machine is built last because it takes the locator and loader created
            // above.
            _gameStateMachine = new GameStateMachine(_sceneLoader, _serviceLocator, coroutineRunner);
        }

        public void Run()
        {
            Application.targetFrameRate = 90;
            _gameStateMachine.EnterState<BootstrapState>();
        }
    }
}
