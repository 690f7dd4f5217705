// Stand-in for Thinktecture.IdentityModel.Client.AuthorizeResponse (OAuth authorize response of
// the Thinktecture identity client library). The licensing code only hands it from the sign-in
// code flow to the sign-in validation, so it carries nothing here.
namespace Thinktecture.IdentityModel.Client
{
    public class AuthorizeResponse
    {
    }
}
