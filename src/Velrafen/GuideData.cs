/*
 * Persists the newbie guide state, an int step and three bool flags, and exposes each as a static
 * ReactiveProperty that other code can read, set and observe. OnLoad builds the properties from
 * the serialized fields, and each subscription writes the new value back into its field and saves,
 * so setting .Value is enough to persist a change.
 */
using PFramework;
using PFramework.Data;
using PFramework.Event;
using System;
using UniRx;
using UnityEngine;

namespace Velrafen
{
    [Serializable]
    public class GuideData : DataBase
    {
        [SerializeField] private int _step;
        [SerializeField] private bool _fanGuide = false;
        [SerializeField] private bool _switchGuide = false;
        [SerializeField] private bool _promotionGuide;
        public override string DataPath => "GuideData";
        public static ReactiveProperty<int> Step { get; private set; }
        public static ReactiveProperty<bool> FanGuide { get; private set; }
        public static ReactiveProperty<bool> SwitchGuide { get; private set; }
        public static ReactiveProperty<bool> PromotionGuide { get; private set; }

        protected override void OnLoad()
        {
            base.OnLoad();
            Step = new ReactiveProperty<int>(_step);
            // A UniRx ReactiveProperty pushes its current value to a new subscriber at once, so
            // each subscription here also causes one Save during OnLoad; setting an equal value
            // later fires nothing.
            Step.Subscribe(value =>
            {
                _step = value;
                Save();
            });

            FanGuide = new ReactiveProperty<bool>(_fanGuide);
            FanGuide.Subscribe(value =>
            {
                _fanGuide = value;
                Save();
            });

            SwitchGuide = new ReactiveProperty<bool>(_switchGuide);
            SwitchGuide.Subscribe(value =>
            {
                _switchGuide = value;
                Save();
            });

            PromotionGuide = new ReactiveProperty<bool>(_promotionGuide);
            PromotionGuide.Subscribe(value =>
            {
                _promotionGuide = value;
                Save();
            });
        }
    }
}
