/*
 * Records user actions through one shared instance that is built on first access to Obj and reads
 * the logging switch from the app's database settings. Write collects the host IP, machine, domain
 * and OS user, the signed-in application user and a UTC timestamp into a record for the factory.
 * It logs any failure instead of throwing.
 */
using System;
using NLog;
using RalleRo.Data.Factories.Security;
using QuasaNex.Core.Helpers;
using QuasaNex.Domain.Items.Security.Logger;
using QuasaNex.Interface;

namespace QuasaNex.UserActivity.Logger
{
    public class UserActionLogger
    {
        private static UserActionLogger _obj;
        public static UserActionLogger Obj
        {
            get
            {
                // The instance is built on first use, so the settings service must already be
                // registered in the container by then, or resolving it in the constructor fails.
                if (_obj == null)
                {
                    _obj = new UserActionLogger();
                }
                return _obj;
            }
        }

        private readonly NLog.Logger _logger = LogManager.GetCurrentClassLogger();
        private UserActionLoggerFactory _fact = new UserActionLoggerFactory();

        private bool _isNeedLog;

        private UserActionLogger()
        {
            var settingsService = Autofac.ResolutionExtensions.Resolve<IAppDbSettingsService>(ServiceLocator.Container);
            _isNeedLog = settingsService.UserActionLog;
        }

        public void Write(UserActionType type, string comment = "")
        {
            // The switch is read only once, in the constructor, so later changes to the setting do
            // not affect this instance.
            if (!_isNeedLog)
            {
                return;
            }

            // Any exception while building or saving the record is caught and logged, so logging
            // never interrupts the user's action.
            try
            {
                _fact.Create(new UserActionInfo
                {
                    IpAddress = NetworkHelper.GetLocalIpAddress(),
                    MachineName = Environment.MachineName,
                    DomainName = Environment.UserDomainName,
                    MachineUserName = Environment.UserName,
                    AppUserName = SecContext.Obj.CurrentUser.UserName,
                    LogDateTime = DateTime.UtcNow,
                    ActionType = type,
                    Comment = comment
                });
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Ошибка при логировании действия пользователя ({type}).");
            }
        }
    }
}
