/*
 * Checks a user's extended roles once, at construction, for two correspondence roles and exposes
 * each result as a read-only flag.
 */
using QuasaNex.Domain.Items.Security.User;

namespace QuasaNex.Domain.Items.Security.Perm
{
	public class PermBamkRossii
	{
		public const string cCorrespondence = "CorrespondenceBankOfRussia";

		public const string cConfidentialCorrespondence = "ConfidentialCorrespondenceBankOfRussia";

		private bool _isConf;

		private bool _isCBR;

		public bool enableCBRConfident => _isConf;

		public bool enableCBR => _isCBR;

		public PermBamkRossii(B2UserPrincipal user)
		{
			// Searches the values of UserRolesExt, not its keys, using the same literals as the
			// constants above.
			_isCBR = user.UserRolesExt.ContainsValue("CorrespondenceBankOfRussia");
			_isConf = user.UserRolesExt.ContainsValue("ConfidentialCorrespondenceBankOfRussia");
		}
	}
}
