using System;
using System.ComponentModel;

namespace SelneRex.SvcApp
{
    /// <summary>
    /// The result of a web-service call, as wsdl-generated proxies hand it to their delegates.
    /// </summary>
    public class ServiceCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public ServiceCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state)
        {
            this.results = results;
        }

        public object Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return this.results[0];
            }
        }
    }

    public class CallCompletedEventArgs : ServiceCompletedEventArgs { public CallCompletedEventArgs(object[] r, Exception e, bool c, object s) : base(r, e, c, s) { } }
    public class BlockCompletedEventArgs : ServiceCompletedEventArgs { public BlockCompletedEventArgs(object[] r, Exception e, bool c, object s) : base(r, e, c, s) { } }
}
