// Stand-in for the sign-in SDK's nonce generator: random letters and digits of the asked length.
using System.Security.Cryptography;
using System.Text;

namespace SawtoothOpenId
{
    public static class NonceGenerator
    {
        private const string Characters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        public static string Generate(int length)
        {
            var bytes = new byte[length];
            using (var rng = new RNGCryptoServiceProvider())
                rng.GetBytes(bytes);
            var sb = new StringBuilder(length);
            foreach (var b in bytes)
                sb.Append(Characters[b % Characters.Length]);
            return sb.ToString();
        }
    }
}
