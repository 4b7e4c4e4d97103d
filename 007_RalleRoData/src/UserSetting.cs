/*
 * One setting row owned by a User, with a byte type and Keys and Value strings.
 */
namespace RalleRo.Data
{
    public class UserSetting
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public byte SettingType { get; set; }
        public string Keys { get; set; }
        public string Value { get; set; }
    
        public virtual User User { get; set; }
    }
}
