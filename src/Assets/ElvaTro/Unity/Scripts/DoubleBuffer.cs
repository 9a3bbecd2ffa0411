/*
 * Holds the last released value with a flag: Release sets both, TryGetRelease returns the flag,
 * and Clear resets only the flag, keeping the value.
 */
namespace ElvaTro
{
    public class DoubleBuffer<T>
    {
        T _value;
        bool _released;
        public void Release(T value)
        {
            _value = value;
            _released = true;
        }
        public bool TryGetRelease(out T value)
        {
            value = _value;
            return _released;
        }
        public void Clear()
        {
            _released = false;
        }
    }
}
