/*
 * Carries one error message string, settable directly or through the one-argument constructor.
 */
namespace QuasaNex.Core.Classes
{
    public class B2Error
    {
        public string Message { get; set; }

        public B2Error()
        {
        }

        public B2Error(string message)
        {
            this.Message = message;
        }
    }
}
