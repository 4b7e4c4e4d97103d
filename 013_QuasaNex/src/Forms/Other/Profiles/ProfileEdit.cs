using QuasaNex.Domain.Items.Subject;

namespace QuasaNex.Forms.Other.Profiles
{
    /// <summary>
    /// Edits an organization profile: the Diadoc API key the organization connects with (the other
    /// values come from the organization). OK writes the key into the profile; the caller saves it.
    /// </summary>
    public class ProfileEdit : FieldsForm
    {
        private readonly ProfileSubject _profile;
        private readonly System.Windows.Forms.TextBox _apiKey;

        public ProfileEdit(ProfileSubject profile) : base("Профиль организации")
        {
            _profile = profile;
            AddField("Организация", profile.ShortName, readOnly: true);
            AddField("ИНН / КПП", profile.Inn + " / " + profile.Kpp, readOnly: true);
            _apiKey = AddField("Ключ API Диадок", profile.DiadocApiKey);
        }

        protected override void Apply() => _profile.DiadocApiKey = _apiKey.Text.Trim();
    }
}
