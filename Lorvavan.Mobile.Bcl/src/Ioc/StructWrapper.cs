/*
 * Holds a value-type T in a class so IocAdapter can query registrations for struct types.
 */
namespace Lorvavan.Mobile.Bcl.Ioc
{
    public class StructWrapper<T> where T : struct
    {
        public T Value { get; set; }

        public StructWrapper(T value)
        {
            Value = value;
        }
    }
}
