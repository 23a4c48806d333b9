/*
 * State with an extra Enter overload that takes a SceneID; it still inherits the parameterless
 * Enter and Exit from IState.
 */
using Assets.Scripts.Data.Enums;

namespace Assets.Scripts.Infrastructure.GameStateMachinesFolder.States
{
    public interface IPayloadState : IState
    {
        void Enter(SceneID sceneID);
    }
}
