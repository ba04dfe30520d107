namespace ElleZa
{
    // The names under which the tokens are kept in TokenHolder.ServiceName.
    public enum JwtTokenName
    {
        AccountToken,
        Auth0UserIDToken,
        ProductToken,
        TransactionToken
    }
}
