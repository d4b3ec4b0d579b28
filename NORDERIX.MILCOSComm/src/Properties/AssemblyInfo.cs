using System.Runtime.CompilerServices;

// The tests check FrameCodec's frame rules directly.
[assembly: InternalsVisibleTo("NORDERIX.MILCOSComm.Tests")]
