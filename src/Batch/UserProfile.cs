namespace Batch
{
    /// <summary>
    /// Values start null and are stored as given.
    /// </summary>
    public class UserProfile
    {
        public UserProfile()
        {
        }

        /// <summary>
        /// Custom identifier of the user.
        /// </summary>
        public virtual string CustomUserID
        {
            get;
            set;
        }

        /// <summary>
        /// Language of the application.
        /// </summary>
        public virtual string ApplicationLanguage
        {
            get;
            set;
        }

        /// <summary>
        /// Region of the application.
        /// </summary>
        public virtual string ApplicationRegion
        {
            get;
            set;
        }
    }
}
