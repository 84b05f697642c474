/*
 * Declares EncryptDecrypt, a public class that has no members.
 */
namespace Telbeno.Lmo.Helper
{
    using System.Security.Cryptography;
    using System.Windows.Forms;
    
    public class EncryptDecrypt
    {
    }
}
