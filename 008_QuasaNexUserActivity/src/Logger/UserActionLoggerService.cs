/*
 * Exposes the shared logger through the IUserActionLogger interface by forwarding each call to the
 * singleton.
 */
using QuasaNex.Domain.Items.Security.Logger;
using QuasaNex.Interface;

namespace QuasaNex.UserActivity.Logger
{
    public class UserActionLoggerService : IUserActionLogger
    {
        public void Write(UserActionType type, string comment = "")
        {
            UserActionLogger.Obj.Write(type, comment);
        }
    }
}
