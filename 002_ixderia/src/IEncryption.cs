/*
 * Declares an encryption-direction enum and a GUID-tagged interface with string transform methods.
 */
using System.Runtime.InteropServices;

namespace ixderia
{
    public enum DesType
    {
        Encrypt = 0,
        Decrypt = 1,
    }

    [Guid("A9B0829D-0E5D-48D7-9442-AF934B87FBD8")]
    public interface IEncryption
    {
        string Helloworld(string aName);
        string ende(string type_, string key, string input);
    }
}
