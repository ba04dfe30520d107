// Stand-in for Auth0.OidcClient (Android): a plain sign-in service; LoginAsync signs in and gives an access token (a JWT) the app can read.
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Threading.Tasks;
using Android.App;
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Browser;

namespace Auth0.OidcClient
{
    public class Auth0ClientOptions
    {
        public string Domain { get; set; }
        public string ClientId { get; set; }
    }

    // The activity that receives the browser's callback; the stand-in signs in without a browser.
    public class Auth0ClientActivity : Activity { }

    public class ActivityMediator
    {
        public static ActivityMediator Instance { get; } = new ActivityMediator();

        public void Send(string response) { }
    }

    public class Auth0Client
    {
        readonly Auth0ClientOptions options;

        public Auth0Client(Auth0ClientOptions options, Activity activity)
        {
            this.options = options;
        }

        // Signs in the device's user; the token (unsigned) names the user as its subject and expires in a day.
        public Task<LoginResult> LoginAsync(object extraParameters = null)
        {
            var expires = DateTime.UtcNow.AddDays(1);
            var token = new JwtSecurityToken("https://" + options.Domain + "/", options.ClientId,
                new[] { new Claim("sub", "auth0|device-user") }, DateTime.UtcNow, expires);
            return Task.FromResult<LoginResult>(new SignedInResult(new JwtSecurityTokenHandler().WriteToken(token), expires));
        }

        // The stand-in keeps no session, so signing out always succeeds.
        public Task<BrowserResultType> LogoutAsync() => Task.FromResult(BrowserResultType.Success);

        sealed class SignedInResult : LoginResult
        {
            readonly string accessToken;
            readonly DateTimeOffset expiration;

            public SignedInResult(string accessToken, DateTime expiration)
            {
                this.accessToken = accessToken;
                this.expiration = expiration;
            }

            public override string AccessToken => accessToken;
            public override DateTimeOffset AccessTokenExpiration => expiration;
        }
    }
}
