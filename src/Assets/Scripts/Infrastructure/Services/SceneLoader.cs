/*
 * Loads a scene asynchronously behind the loading screen, running the work as a coroutine on the
 * supplied runner and invoking an optional callback once loading finishes.
 */
using Assets.Scripts.Data.Enums;
using Assets.Scripts.Infrastructure.EntryPoint;
using Assets.Scripts.Logic.UI.LoadingScreenFolder;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.Infrastructure.Services
{
    public class SceneLoader : IService
    {
        private ICoroutineRunner _coroutineRunner;
        private LoadingScreen _loadingScreen;

        public SceneLoader(ICoroutineRunner coroutineRunner, LoadingScreen loadingScreen)
        {
            _coroutineRunner = coroutineRunner;
            _loadingScreen = loadingScreen;
        }

        public void LoadScene(SceneID sceneID, Action onLoaded = null)
        {
            _coroutineRunner.StartCoroutine(LoadSceneRoutine(sceneID, onLoaded));
        }

        private IEnumerator LoadSceneRoutine(SceneID sceneID, Action onLoaded = null)
        {
            _loadingScreen.Show();

            // The scene is looked up by the enum member's name, so each SceneID member must match
            // a scene name in the build.
            AsyncOperation loadScene = SceneManager.LoadSceneAsync(sceneID.ToString());

            while (!loadScene.isDone)
                yield return null;

            // The callback runs after the new scene has loaded but before the screen starts
            // fading, so any setup it does happens while the screen still covers the view.
            onLoaded?.Invoke();

            _loadingScreen.Hide();
        }
    }
}
