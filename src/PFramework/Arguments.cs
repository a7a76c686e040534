/*
 * Wraps an object array of arguments and reads entries by index as a requested type. Get returns
 * default(T) for an index past the end, a null array or a failed conversion, and logs a warning
 * only when the conversion throws.
 */
using System;

namespace PFramework
{
    public class Arguments
    {
        internal object[] args;

        /// <summary>
        /// Enum targets go through Enum.ToObject, so an underlying integer converts. Other value
        /// types go through Convert.ChangeType, so 3L or "3" can become an int. Reference types use
        /// a plain cast. A negative index passes the length check but throws inside the try, so it
        /// logs and returns default.
        /// </summary>
        public T Get<T>(int argIndex)
        {
            T resultValue = default(T);
            if(args != null && args.Length > argIndex)
            {
                try
                {
                    Type type = typeof(T);
                    if(type.IsSubclassOf(typeof(ValueType)))
                    {
                        if(type.IsSubclassOf(typeof(Enum)))
                        {
                            resultValue = (T)Enum.ToObject(type, args[argIndex]);
                        }
                        else
                        {
                            resultValue = (T)Convert.ChangeType(args[argIndex], type);
                        }
                        
                    }
                    else
                    {
                        resultValue = (T)args[argIndex];
                    }
                }
                catch (Exception e)
                {
                    PDebug.LogWarning($"Conver Error:{e}");
                }
                             
            }
           
            return resultValue;
        }

        /// <summary>
        /// Reads args directly, so it needs an array set by the array constructor or by internal
        /// code.
        /// </summary>
        public int Count => args.Length;

        public Arguments()
        {

        }

        public Arguments(object[] objects)
        {
            args = objects;
        }
    }
}
