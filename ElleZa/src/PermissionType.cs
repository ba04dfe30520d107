namespace ElleZa
{
    // The runtime permissions the photo button needs, as Utils.HasUserDisabledAskAgain takes them.
    public enum PermissionType
    {
        Camera,
        Storage
    }
}
