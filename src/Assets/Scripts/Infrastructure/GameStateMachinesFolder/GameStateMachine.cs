/*
 * Runs the game's top-level flow as a state machine. The constructor builds one instance of each
 * of the four states up front, keyed by type, and passes itself in so states can request
 * transitions. Entering a state exits the current one, if any, then enters the new one and records
 * it as current.
 */
using Assets.Scripts.Data.Enums;
using Assets.Scripts.Infrastructure.EntryPoint;
using Assets.Scripts.Infrastructure.GameStateMachinesFolder.States;
using Assets.Scripts.Infrastructure.Services;
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Infrastructure.GameStateMachinesFolder
{
    public class GameStateMachine : IService
    {
        private IState _currentState;
        /// <summary>
        /// Keyed by the concrete state type, since EnterState and GetState look states up by
        /// typeof(TState). Only the four types registered in CreateStates can be entered; any other
        /// type throws KeyNotFoundException.
        /// </summary>
        private Dictionary<Type, IState> _states = new Dictionary<Type, IState>();

        public GameStateMachine(SceneLoader sceneLoader, ServiceLocator serviceLocator, ICoroutineRunner coroutineRunner)
        {
            CreateStates(sceneLoader, serviceLocator, coroutineRunner);
        }

        private void CreateStates(SceneLoader sceneLoader, ServiceLocator serviceLocator, ICoroutineRunner coroutineRunner)
        {
            _states[typeof(BootstrapState)] = new BootstrapState(this, serviceLocator, sceneLoader, coroutineRunner);
            _states[typeof(LoadProgressState)] = new LoadProgressState(this, serviceLocator);
            _states[typeof(LoadMainMenuState)] = new LoadMainMenuState(this, serviceLocator, sceneLoader);
            _states[typeof(LoadPlaySceneState)] = new LoadPlaySceneState(this, serviceLocator, sceneLoader);
        }

        public void EnterState<TState>() where TState : IState
        {
            if (_currentState != null)
                _currentState.Exit();

            IState state = GetState<TState>();
            state.Enter();
            _currentState = state;
        }

        /// <summary>
        /// Same sequence as the parameterless overload, but for states that need a scene to act on.
        /// The SceneID is handed to Enter before the state becomes current.
        /// </summary>
        public void EnterState<TState>(SceneID sceneID) where TState : IPayloadState
        {
            if (_currentState != null)
                _currentState.Exit();

            IPayloadState state = GetState<TState>();
            state.Enter(sceneID);
            _currentState = state;
        }

        /// <summary>
        /// The cast holds for registered types because each key stores an instance of exactly that
        /// type.
        /// </summary>
        private TState GetState<TState>() where TState : IState =>
             (TState)_states[typeof(TState)];
    }
}
