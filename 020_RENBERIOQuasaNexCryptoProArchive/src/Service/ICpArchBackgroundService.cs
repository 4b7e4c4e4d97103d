using QuasaNex.Interface;

namespace RENBERIO.QuasaNex.CryptoProArchive.Service
{
    /// <summary>
    /// Фоновая задача КриптоПро Архив (так ее регистрирует главная программа)
    /// </summary>
    public interface ICpArchBackgroundService : IAppBackgroundTask
    {
    }
}
