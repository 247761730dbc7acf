/*
 * Declares two string constants, one for messages and one for chats.
 */
using UnityEngine;

public class DBType{
    public const string MESSAGE = "message";
	public const string CHAT = "chat";

    public DBType()
    {
    }
}
