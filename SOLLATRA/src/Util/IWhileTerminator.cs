namespace SOLLATRA.Util
{
    /// <summary>
    /// Ends a loop: the loop runs while IsExpired is false.
    /// </summary>
    public interface IWhileTerminator
    {
        bool IsExpired { get; }

        void Start();

        void Restart();

        void Trigger();
    }
}
