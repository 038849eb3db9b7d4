// Stand-in for the Unity engine's Input System: an input event that carries a value.
namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        public struct CallbackContext
        {
            private object value;

            public CallbackContext(object value)
            {
                this.value = value;
            }

            public T ReadValue<T>() where T : struct
            {
                return (T)value;
            }
        }
    }
}
