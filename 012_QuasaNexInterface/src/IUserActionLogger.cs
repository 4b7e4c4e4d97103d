/*
 * Defines a contract for recording a user action by its type, with optional comment text.
 */
namespace QuasaNex.Interface
{
    public interface IUserActionLogger
    {
        void Write(Domain.Items.Security.Logger.UserActionType type, string comment="");
    }
}
