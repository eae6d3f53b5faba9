/*
 * Lazily creates one shared T per closed generic type on the first read of Instance, then returns
 * that same object.
 */
namespace Assets.Scripts.Helpers
{
    public class GenericSingleton<T> where T : new()
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new T();
                }
                return instance;
            }
        }
    }
}
