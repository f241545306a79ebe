/*
 * Raises events without blocking the raiser. Each subscriber in the invocation list is started
 * separately through the delegate's BeginInvoke, and a completion callback calls EndInvoke to
 * collect the outcome. There are two identical pairs, one for plain EventArgs and one for
 * ResponseReceivedEventArgs.
 */
using System;
using System.Linq;
using System.Runtime.Remoting.Messaging;


namespace NMEA
{
    class EventHelper
    {
        public static void InvokeEventsInThread(EventHandler<EventArgs> eventHandler, object sender, EventArgs eventArgs)
        {
            if (null != eventHandler)
            {
                Delegate[] invokeList = eventHandler.GetInvocationList();
                // Starting each delegate on its own means one slow or failing subscriber does not
                // hold back the rest. The method returns before any handler has necessarily run.
                for (int i = 0; i < invokeList.Count(); i++)
                {
                    ((EventHandler<EventArgs>)(invokeList[i])).BeginInvoke(sender, eventArgs, EndAsyncEventArgs, null);
                }
            }
        }

        private static void EndAsyncEventArgs(IAsyncResult iar)
        {
            // The delegate that was started is recovered from the async result, because EndInvoke
            // must be called on that same delegate.
            var ar = (AsyncResult)iar;
            var invokedMethod = (EventHandler<EventArgs>)ar.AsyncDelegate;

            try
            {
                // EndInvoke rethrows on this callback thread any exception the handler threw.
                invokedMethod.EndInvoke(iar);
            }
            catch
            {
                //Event failed but don't do message box or something
                //because program should continue when callback has exceptions
            }
        }

        public static void InvokeEventsInThread(EventHandler<ResponseReceivedEventArgs> eventHandler, object sender, ResponseReceivedEventArgs eventArgs)
        {
            if (null != eventHandler)
            {
                Delegate[] invokeList = eventHandler.GetInvocationList();
                for (int i = 0; i < invokeList.Count(); i++)
                {
                    ((EventHandler<ResponseReceivedEventArgs>)(invokeList[i])).BeginInvoke(sender, eventArgs, EndAsyncEventResponseReceived, null);
                }
            }
        }

        private static void EndAsyncEventResponseReceived(IAsyncResult iar)
        {
            var ar = (AsyncResult)iar;
            var invokedMethod = (EventHandler<ResponseReceivedEventArgs>)ar.AsyncDelegate;

            try
            {
                invokedMethod.EndInvoke(iar);
            }
            catch
            {
                //Event failed but don't do message box or something
                //because program should continue when callback has exceptions
            }
        }
    }
}
