namespace Assets.Scripts.Infrastructure.Services
{
    /// <summary>
    /// Marker for everything the service locator holds.
    /// </summary>
    public interface IService
    {
    }
}
