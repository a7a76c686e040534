/*
 * Static state linking the Android listener, which fills the queue, to handlers on the delegate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Bramero.Sdk
{
    static class SupportHelper
    {
        public static Action<MessageCallBackSession> messageCallDelegate;

        public static Queue<MessageCallBackSession> messageCallQueue = new Queue<MessageCallBackSession>();
    }

}
