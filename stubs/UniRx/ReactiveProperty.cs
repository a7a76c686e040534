// Stand-in for UniRx's UniRx.ReactiveProperty<T>: hands on to R3's ReactiveProperty<T>. Subscribe calls the
// handler at once with the current value and then on every change of Value (an equal value is no change).
// In JSON (JsonUtility / Newtonsoft) it is written and read as its plain value.
using System;
using Newtonsoft.Json;
using R3;

namespace UniRx
{
    [JsonConverter(typeof(ReactivePropertyJsonConverter))]
    public class ReactiveProperty<T>
    {
        private readonly R3.ReactiveProperty<T> _inner;

        static ReactiveProperty()
        {
            // R3 hands exceptions thrown by a subscriber to its unhandled-exception handler: log them as Unity would.
            ObservableSystem.RegisterUnhandledExceptionHandler(e => UnityEngine.Debug.LogException(e));
        }

        public ReactiveProperty(T initialValue)
        {
            _inner = new R3.ReactiveProperty<T>(initialValue);
        }

        public T Value
        {
            get { return _inner.Value; }
            set { _inner.Value = value; }
        }

        public IDisposable Subscribe(Action<T> onNext)
        {
            return _inner.Subscribe(onNext);
        }
    }

    /// <summary>Writes a ReactiveProperty&lt;T&gt; as its value; reading sets Value (of the existing one if any).</summary>
    public class ReactivePropertyJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(ReactiveProperty<>);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value.GetType().GetProperty("Value").GetValue(value));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            object value = serializer.Deserialize(reader, objectType.GetGenericArguments()[0]);
            if (existingValue == null)
            {
                return Activator.CreateInstance(objectType, value);
            }
            objectType.GetProperty("Value").SetValue(existingValue, value);
            return existingValue;
        }
    }
}
