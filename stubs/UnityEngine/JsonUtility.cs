// Stand-in for the Unity engine (UnityEngine): JsonUtility over Unity's serialized fields, and its callback interface.
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default;
            using JsonDocument doc = JsonDocument.Parse(json);
            return (T)Read(doc.RootElement, typeof(T));
        }

        public static string ToJson(object obj)
        {
            var stream = new MemoryStream();
            using (var writer = new Utf8JsonWriter(stream)) Write(writer, obj);
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        static object Read(JsonElement e, Type t)
        {
            // A top-level array or list is read here too, where Unity's JsonUtility only accepts
            // an object at the top and reads arrays only inside its fields.
            if (t.IsArray || Cloner.IsList(t))
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var list = (IList)(t.IsArray ? Array.CreateInstance(et, e.GetArrayLength()) : Activator.CreateInstance(t));
                int i = 0;
                foreach (JsonElement x in e.EnumerateArray())
                    if (t.IsArray) list[i++] = Read(x, et);
                    else list.Add(Read(x, et));
                return list;
            }
            if (e.ValueKind != JsonValueKind.Object) return e.Deserialize(t);
            object o = Cloner.New(t);
            foreach (var f in Cloner.Fields(t))
                if (e.TryGetProperty(f.Name, out JsonElement v)) f.SetValue(o, Read(v, f.FieldType));
            (o as ISerializationCallbackReceiver)?.OnAfterDeserialize();
            return o;
        }

        static void Write(Utf8JsonWriter w, object v)
        {
            if (v is IList list)
            {
                w.WriteStartArray();
                foreach (object x in list) Write(w, x);
                w.WriteEndArray();
                return;
            }
            if (v == null || v is string || v is Enum || v.GetType().IsPrimitive)
            {
                JsonSerializer.Serialize(w, v);
                return;
            }
            (v as ISerializationCallbackReceiver)?.OnBeforeSerialize();
            w.WriteStartObject();
            foreach (var f in Cloner.Fields(v.GetType()))
            {
                w.WritePropertyName(f.Name);
                Write(w, f.GetValue(v));
            }
            w.WriteEndObject();
        }
    }
}
