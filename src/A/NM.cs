/*
 * Keeps a bounded list of time-stamped log lines. D and E prefix their text as the Global writer
 * does and go through C, which adds the line and removes one at a fixed index once the count
 * passes the limit.
 */
using System;
using System.Collections.Generic;

namespace A
{
    public sealed class NM : HM
    {
        private readonly List<string> messages;

        public NM()
        {
            messages = new List<string>();
        }

        public IEnumerable<string> F
        {
            get { return messages; }
        }

        public void C(object obj)
        {
            messages.Add(UQ.C(41809) + DateTime.Now.TimeOfDay + UQ.C(41812) + obj);
            if (messages.Count > VQ.C(60862))
            {
                messages.RemoveAt(VQ.C(60866));
            }
        }

        public void D(object obj)
        {
            C(UQ.C(41775) + obj);
        }

        public void E(object obj)
        {
            C(UQ.C(41790) + obj);
        }
    }
}
