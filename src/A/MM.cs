/*
 * Provides shared log writers that all answer the same three calls, which the Unity writer maps as
 * C to a plain log, D to an error and E to a warning. One writer drops every call and one goes to
 * Unity's console. One goes to Global.Log with a prefix on D and E. F passes each call first to
 * the in-memory buffer bwl and then to the Global writer. bwl is also the buffer the on-screen log
 * view reads.
 */
using UnityEngine;

namespace A
{
    public static class MM
    {
        public static readonly NM bwl = new NM();

        public static readonly HM C = new NullLogWriter();

        public static readonly HM D = new UnityLogWriter();

        public static readonly HM E = new GlobalLogWriter();
        
        /// <summary>
        /// Static fields are set in the order they are written, so bwl and E must stay above this
        /// line; if they were moved below it, they would still be null when this array is built.
        /// </summary>
        public static readonly HM F = new MultiplexLogWriter(bwl, E);

        private sealed class NullLogWriter : HM
        {
            public void C(object message)
            {
            }

            public void D(object message)
            {
            }

            public void E(object message)
            {
            }
        }

        private sealed class UnityLogWriter : HM
        {
            public void C(object arg)
            {
                Debug.Log(arg);
            }

            public void D(object arg)
            {
                Debug.LogError(arg);
            }

            public void E(object arg)
            {
                Debug.LogWarning(arg);
            }
        }

        private sealed class GlobalLogWriter : HM
        {
            public void C(object msg)
            {
                // ToString throws on a null message here, whereas D and E build their text by
                // concatenation, which turns null into an empty string.
                Write(msg.ToString());
            }

            public void D(object msg)
            {
                Write(UQ.C(41775) + msg);
            }

            public void E(object msg)
            {
                Write(UQ.C(41790) + msg);
            }

            private void Write(string message)
            {
                Global.Log(message);
            }
        }

        private sealed class MultiplexLogWriter : HM
        {
            private readonly HM[] writers;

            /// <summary>
            /// The params array is kept as given, and its order is the call order; a writer that
            /// throws stops the writers after it from being called.
            /// </summary>
            public MultiplexLogWriter(params HM[] writers)
            {
                this.writers = writers;
            }

            public void C(object arg)
            {
                var writers = this.writers;
                int length = writers.Length;
                int index = 0;
                while (index < length)
                {
                    var writer = writers[index];
                    writer.C(arg);
                    index++;
                }
            }

            public void D(object arg)
            {
                var writers = this.writers;
                int length = writers.Length;
                int index = 0;
                while (index < length)
                {
                    var writer = writers[index];
                    writer.D(arg);
                    index++;
                }
            }

            public void E(object arg)
            {
                var writers = this.writers;
                int length = writers.Length;
                int index = 0;
                while (index < length)
                {
                    var writer = writers[index];
                    writer.E(arg);
                    index++;
                }
            }
        }
    }
}
