namespace DraveFen.SDK.DraveFenIO
{
    /// <summary>
    /// Common base of the SDK's objects: the last error and its details, and the feedback state.
    /// </summary>
    public abstract class BaseObject
    {
        public ERROR_CODES ErrorCode { get; set; }

        public string ErrorDetails { get; set; }

        public bool IgnoreUserExit { get; set; }

        public bool IsFeedback { get; set; }

        public FeedBack Feedback { get; set; }
    }
}
