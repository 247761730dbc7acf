/*
 * Loads a MapLib asset named "-MapLib" from a Resources folder in Start without using it, and
 * declares private nested classes shaped like packets with header, body and error fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Test : MonoBehaviour
{
  
    // Use this for initialization
	void Start ()
    {
        // Resources.Load returns null when no MapLib of that name is found.
        MapLib mapLib = Resources.Load<MapLib>("-MapLib");
	}

    private class ClientPacket
    {
        public Header header;
        public object body;
        public class Header
        {
            public int no;
            public int cmd;
        }
    }

    /// <summary>
    /// Compared with ClientPacket, the header adds succ, and the nested Body and Error classes are
    /// declared but not used by the Packet fields.
    /// </summary>
    private class Packet
    {
        public Header header;
        public object body;
        public class Header
        {
            public int no;
            public int cmd;
            public int succ;
        }
        public class Body
        {
            public object PayLoad;
        }
        public class Error
        {
            public int error_no;
            public string error_msg;
            public List<object> error_args;
            public int error_type;
        }
    }
}
