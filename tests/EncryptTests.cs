/*
 * Checks that both string ciphers give back the plain text after a round trip, and that decrypting
 * with another key either throws CryptographicException or yields a different text.
 */
using System.Security.Cryptography;
using MarkEditCtrl;
using Xunit;

public class EncryptTests
{
    [Fact]
    public void DESEncrypt_RoundTrips_AndWrongKeyFails()
    {
        string secret = DESEncrypt.Encrypt("cut-2026 piece", "k1");
        Assert.NotEqual("cut-2026 piece", secret);
        Assert.Equal("cut-2026 piece", DESEncrypt.Decrypt(secret, "k1"));
        // Starting at null means a throwing decrypt still leaves a value unequal to the plain
        // text, so both outcomes pass.
        string wrong = null;
        try { wrong = DESEncrypt.Decrypt(secret, "other"); } catch (CryptographicException) { }
        Assert.NotEqual("cut-2026 piece", wrong);
    }

    [Fact]
    public void MyEnDeStr_RoundTrips()
    {
        string secret = MyEnDeStr.EncryptDES("cut-2026 piece");
        Assert.NotEqual("cut-2026 piece", secret);
        Assert.Equal("cut-2026 piece", MyEnDeStr.DecryptDES(secret));
    }
}
