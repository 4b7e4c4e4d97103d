/*
 * Detected CryptoArm state. Version7 is 3, after None, so the values are not ordered by version.
 */
namespace QuasaNex.Forms.Crypto
{
    public enum CryptoArmDetect
    {
        Version6 = 0,
        OldVersion = 1,
        None = 2,
        Version7 = 3
    }
}
