namespace CMS.SiteProvider
{
    /// <summary>
    /// Status of a friendship between two users (stored as its number).
    /// </summary>
    public enum FriendshipStatusEnum
    {
        NotFriends = 0,

        Approved = 1,

        Requested = 2,

        Rejected = 3
    }
}
