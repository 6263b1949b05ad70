namespace WelnoRo.Capture.Instruments;

/// <summary>Takes the events the file source delivers, and its notice of lost events.</summary>
internal interface IFileEventSink
{
    void Observed(ObservedFileEvent observed);

    void Overflowed();
}
