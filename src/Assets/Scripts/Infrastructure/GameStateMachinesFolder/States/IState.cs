/*
 * Minimal state contract of two parameterless calls, Enter and Exit.
 */
namespace Assets.Scripts.Infrastructure.GameStateMachinesFolder.States
{
    public interface IState
    {
        void Enter();
        void Exit();
    }
}
