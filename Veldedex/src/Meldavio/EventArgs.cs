using System;

namespace Meldavio
{
    // The event data of the extraction events in Delegates.cs; no handler reads a member of them.
    public class DataAvailableEventArgs : EventArgs { }

    public class ExtractionProgressEventArgs : EventArgs { }

    public class MissingVolumeEventArgs : EventArgs { }

    public class NewFileEventArgs : EventArgs { }

    public class NewVolumeEventArgs : EventArgs { }

    public class PasswordRequiredEventArgs : EventArgs { }
}
