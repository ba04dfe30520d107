namespace ElleZa
{
    // Column indexes of the ZIP code CSV read by HomeActivity.
    public enum ZipcodeFields
    {
        Zipcode = 0,
        ZipcodeType = 1,
        PrimaryCity = 2,
        AcceptableCities = 3,
        UnacceptableCities = 4,
        State = 5,
        County = 6,
        Timezone = 7,
        AreaCode = 8,
        Latitude = 9,
        Longitude = 10,
        WorldRegion = 11,
        Country = 12,
        Decommissioned = 13,
        EstimatedPopulation = 14,
        Notes = 15
    }
}
