using System;
using SelneRex.SvcApp;

namespace SelneRex.SvcAppOld
{
    public class MobileCompletedEventArgs : ServiceCompletedEventArgs { public MobileCompletedEventArgs(object[] r, Exception e, bool c, object s) : base(r, e, c, s) { } }
    public class AdminCompletedEventArgs : ServiceCompletedEventArgs { public AdminCompletedEventArgs(object[] r, Exception e, bool c, object s) : base(r, e, c, s) { } }
    public class DeployCompletedEventArgs : ServiceCompletedEventArgs { public DeployCompletedEventArgs(object[] r, Exception e, bool c, object s) : base(r, e, c, s) { } }
    public class SyncCompletedEventArgs : ServiceCompletedEventArgs { public SyncCompletedEventArgs(object[] r, Exception e, bool c, object s) : base(r, e, c, s) { } }
    public class MobileCompressedCompletedEventArgs : ServiceCompletedEventArgs { public MobileCompressedCompletedEventArgs(object[] r, Exception e, bool c, object s) : base(r, e, c, s) { } }
    public class SyncCompressedCompletedEventArgs : ServiceCompletedEventArgs { public SyncCompressedCompletedEventArgs(object[] r, Exception e, bool c, object s) : base(r, e, c, s) { } }
}
