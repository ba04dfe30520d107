namespace ElleZa
{
    // The server's verdict on the customer from the LeafLogix check; None when it gave none.
    public enum LeafLogixResult
    {
        None = 0,
        NewCustomer,
        OldCustomer
    }
}
