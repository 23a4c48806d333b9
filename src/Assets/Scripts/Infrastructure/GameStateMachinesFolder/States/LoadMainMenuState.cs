using Assets.Scripts.Data.Enums;
using Assets.Scripts.Infrastructure.Services;
using Assets.Scripts.Infrastructure.Services.Builders;
using UnityEngine;

namespace Assets.Scripts.Infrastructure.GameStateMachinesFolder.States
{
    /// <summary>
    /// Loads the main menu scene, then builds its audio, UI root and menu once loading finishes.
    /// </summary>
    public class LoadMainMenuState : IState
    {
        private readonly GameStateMachine _gameStateMachine;
        private readonly ServiceLocator _serviceLocator;
        private readonly SceneLoader _sceneLoader;

        public LoadMainMenuState(GameStateMachine gameStateMachine, ServiceLocator serviceLocator, SceneLoader sceneLoader)
        {
            _gameStateMachine = gameStateMachine;
            _serviceLocator = serviceLocator;
            _sceneLoader = sceneLoader;
        }

        public void Enter()
        {
            Debug.Log("Entered " + GetType().Name);
            _sceneLoader.LoadScene(SceneID.MainMenu, OnLoaded);
        }

        public void Exit() { }

        /// <summary>
        /// Runs as the scene loader's callback; the menu is placed under the root built here.
        /// </summary>
        private void OnLoaded()
        {
            _serviceLocator.GetService<AudioBuilder>().Build(SceneID.MainMenu);
            GameObject root = _serviceLocator.GetService<UIRootBuilder>().Build();
            UIMainMenuBuilder uiMainMenuBuilder = _serviceLocator.GetService<UIMainMenuBuilder>();
            uiMainMenuBuilder.Initialize(root.transform);
            uiMainMenuBuilder.Build();
        }
    }
}
