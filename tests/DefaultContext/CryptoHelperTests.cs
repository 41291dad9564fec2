/*
 * Checks CryptoHelper.CalculateResponse: a null challenge gives an empty array. Otherwise the
 * result has the challenge's length, depends on the secret, and the same call with the same secret
 * turns it back into the challenge.
 */
using System.Text;
using LANLAVAN.BRAMENO.Fdt.DefaultContext;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests.DefaultContext
{
    public class CryptoHelperTests
    {
        [Fact]
        public void ResponseEncryptsTheChallengeWithTheSecretsKey()
        {
            Assert.Empty(CryptoHelper.CalculateResponse(null, new byte[] { 1 }));

            byte[] challenge = Encoding.ASCII.GetBytes("challenge-0123456789");
            byte[] secret = Encoding.ASCII.GetBytes("secret");
            byte[] response = CryptoHelper.CalculateResponse(challenge, secret);

            Assert.Equal(challenge.Length, response.Length);
            Assert.NotEqual(challenge, response);
            Assert.NotEqual(response, CryptoHelper.CalculateResponse(challenge, Encoding.ASCII.GetBytes("other")));
            Assert.Equal(challenge, CryptoHelper.CalculateResponse(response, secret));
        }
    }
}
