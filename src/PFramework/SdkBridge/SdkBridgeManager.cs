// The game's one way to the ad and analytics SDKs: routes ad calls to the registered ads bridge,
// hands the states it queues to the listeners of their placement and type, and events to the
// registered event bridge.
using System;
using System.Collections.Generic;

namespace PFramework.SdkBridge
{
    public class SdkBridgeManager
    {
        public static SdkBridgeManager Instance { get; } = new SdkBridgeManager();

        private AdsBaseBridge _adsBridge;
        private IEventBridge _eventBridge;
        private readonly List<AdListenerToken> _adListeners = new List<AdListenerToken>();

        /// <summary>
        /// Replaces any ads bridge registered before; states that one still queues go nowhere.
        /// </summary>
        public void RegisterAdsBridge(AdsBaseBridge bridge)
        {
            if (_adsBridge != null)
            {
                _adsBridge.stateReceiver = null;
            }
            _adsBridge = bridge;
            if (bridge != null)
            {
                bridge.stateReceiver = DispatchAdState;
            }
        }

        public void RegisterEventBridge(EventBaseBridge bridge)
        {
            _eventBridge = bridge;
        }

        public void LoadAd(string placement, BridgeAdType type, AdSettings settings = null)
        {
            if (CheckAdsBridge(placement))
            {
                _adsBridge.Load(placement, type, settings);
            }
        }

        public bool IsReady(string placement, BridgeAdType type)
        {
            return _adsBridge != null && _adsBridge.IsInitialized && _adsBridge.IsReady(placement, type);
        }

        public void ShowAd(string placement, BridgeAdType type, AdSettings settings = null)
        {
            if (CheckAdsBridge(placement))
            {
                _adsBridge.Show(placement, type, settings);
            }
        }

        public void RemoveAd(string placement, BridgeAdType type)
        {
            if (CheckAdsBridge(placement))
            {
                _adsBridge.Remove(placement, type);
            }
        }

        /// <summary>
        /// The handler gets every state of this placement and ad type, on the frame loop, until
        /// the token is given to UnRegisterAdState.
        /// </summary>
        public AdListenerToken RegesterAdState(string placement, BridgeAdType type, Action<AdsStateMessage> handler)
        {
            var token = new AdListenerToken(placement, type, handler);
            lock (_adListeners)
            {
                _adListeners.Add(token);
            }
            return token;
        }

        /// <summary>
        /// Safe from any thread (AdsManager calls it from its finalizer).
        /// </summary>
        public void UnRegisterAdState(AdListenerToken token)
        {
            lock (_adListeners)
            {
                _adListeners.Remove(token);
            }
        }

        public void LogEvent(string key, object obj, EventPlatform eventPlatform = EventPlatform.All)
        {
            if (_eventBridge == null || !_eventBridge.IsInitialized)
            {
                PDebug.LogWarning("SdkBridgeManager: no event bridge, event dropped: " + key);
                return;
            }
            _eventBridge.LogEvent(key, obj, eventPlatform);
        }

        private bool CheckAdsBridge(string placement)
        {
            if (_adsBridge == null || !_adsBridge.IsInitialized)
            {
                PDebug.LogWarning("SdkBridgeManager: ads bridge not ready, placement " + placement);
                return false;
            }
            return true;
        }

        private void DispatchAdState(AdsStateMessage message)
        {
            List<AdListenerToken> targets;
            lock (_adListeners)
            {
                targets = _adListeners.FindAll(t => t.placement == message.placement && t.type == message.type);
            }
            foreach (var token in targets)
            {
                token.handler?.Invoke(message);
            }
        }
    }
}
