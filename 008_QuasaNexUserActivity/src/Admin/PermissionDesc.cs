/*
 * Holds a description with grant and revoke flags that exclude each other: switching either flag
 * on clears the other, and switching one off leaves the other as it is, so both can be false but
 * never both true.
 */
namespace QuasaNex.UserActivity.Admin
{
    public class PermissionDesc
    {
        private bool _grant;
        private bool _revoke;
        public string Description { get; set; }
        public bool Grant
        {
            get
            {
                return _grant;
            }
            set
            {
                var oldVal = _grant;
                _grant = value;
                // Only a change from false to true clears _revoke, so assigning true again to an
                // already granted flag does nothing.
                if (!oldVal && _grant)
                {
                    _revoke = false;
                }
            }
        }
        public bool Revoke
        {
            get
            {
                return _revoke;
            }
            set
            {
                var oldVal = _revoke;
                _revoke = value;
                if (!oldVal && _revoke)
                {
                    _grant = false;
                }
            }
        }
    }
}
