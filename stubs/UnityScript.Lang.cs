// A stand-in for UnityScript's runtime, which no registry serves here: only the members the game's scripts call.
using System.Collections;

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object list)
        {
            return new ListEnumerator { list = (IList)list };
        }

        public static void Update(IEnumerator enumerator, object value)
        {
            ListEnumerator walk = (ListEnumerator)enumerator;
            walk.list[walk.index] = value;
        }

        class ListEnumerator : IEnumerator
        {
            public IList list;

            public int index = -1;

            public object Current
            {
                get { return list[index]; }
            }

            public bool MoveNext()
            {
                return ++index < list.Count;
            }

            public void Reset()
            {
                index = -1;
            }
        }
    }
}
