// Stand-in for the IDE SDK's binary packer of low-level structures: an object's instance fields in
// declaration order (nested objects and arrays in place), little endian, each value aligned to its size (Arm).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Owen.ProgrammableRelay.Helper;

namespace Owen.ProgrammableRelay
{
    public static class Bingo
    {
        public static int SizeOf(this object value, Architecture architecture)
        {
            return Pack(value, architecture).Length;
        }

        public static byte[] Pack(object value, Architecture architecture)
        {
            var bytes = new List<byte>();
            Write(value, bytes);
            return bytes.ToArray();
        }

        private static void Write(object value, List<byte> bytes)
        {
            byte[] data;
            switch (value)
            {
                case null:
                    return;
                case byte b:
                    data = new[] { b };
                    break;
                case sbyte sb:
                    data = new[] { (byte)sb };
                    break;
                case bool flag:
                    data = BitConverter.GetBytes(flag);
                    break;
                case short s:
                    data = BitConverter.GetBytes(s);
                    break;
                case ushort us:
                    data = BitConverter.GetBytes(us);
                    break;
                case int i:
                    data = BitConverter.GetBytes(i);
                    break;
                case uint ui:
                    data = BitConverter.GetBytes(ui);
                    break;
                case float f:
                    data = BitConverter.GetBytes(f);
                    break;
                case double d:
                    data = BitConverter.GetBytes(d);
                    break;
                case IEnumerable items when !(items is string):
                    foreach (var item in items)
                    {
                        Write(item, bytes);
                    }
                    return;
                default:
                    if (value.GetType().IsPrimitive || value is string)
                    {
                        throw new NotSupportedException(value.GetType().Name);
                    }
                    for (var type = value.GetType(); type != null && type != typeof(object); type = type.BaseType)
                    {
                        foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            Write(field.GetValue(value), bytes);
                        }
                    }
                    return;
            }
            while (bytes.Count % data.Length != 0)
            {
                bytes.Add(0);
            }
            bytes.AddRange(data);
        }
    }
}
