namespace SOLLATRA.Util.Tracing
{
    /// <summary>
    /// An object that writes its trace through a settable tracer.
    /// </summary>
    public interface ITraceable
    {
        ITracer Tracer { get; set; }
    }
}
