/*
 * Contract for an object that writes progress through one parameterless call.
 */
namespace Assets.Scripts.Infrastructure.Services.SaveLoadServiceFolder
{
    public interface ISaveWriter
    {
        void WriteProgress();
    }
}
