/*
 * Declares key enums for extra ad units and network settings, each implicitly 0 and 1, and
 * NetWorkSource, which numbers ad networks 0 to 9 with unknown as 10.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace Bramero.Sdk
{
    public enum LocalExtralAdUnitAction
    {
        facebook_native,
        facebook_native_banner
    }
    public enum LocalExtralNetworkAction
    {
        pangle_sdk_app_id,
        snap_app_id,
    }
    
}
namespace Bramero.Sdk
{
    [Serializable]
    public enum NetWorkSource
    {
        fb = 0,
        abmob = 1,
        unity = 2,
        ironsrc = 3,
        mopub = 4,
        applovin = 5,
        vungle = 6,
        adcolony = 7,
        fyber = 8,
        huawei = 9,
        unknown = 10
    }
}
