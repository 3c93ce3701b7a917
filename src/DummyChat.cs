/*
 * Holds one chat line: a type picked from a numeric message code, plus the sender, text, colour
 * and seat index, all stored as given.
 */
using UnityEngine;

public class DummyChat
{
	public const TypeChat CHAT_TYPE_USER = TypeChat.User;

	public DummyChat(int msgType, string from, string message, Color color, int sitIndex)
	{
		// Only codes 1, 2 and 3 set a type (Chat, System, God); any other code leaves type at the
		// enum's default value, and nothing here ever sets it to User.
		switch (msgType)
		{
		case 1:
			this.type = TypeChat.Chat;
			break;
		case 2:
			this.type = TypeChat.System;
			break;
		case 3:
			this.type = TypeChat.God;
			break;
		}
		
		this.fromUser = from;
		this.message = message;
		this.color = color;
		
		this.sitIndex = sitIndex;
	}
	
	public TypeChat type { get; set; }
	
	public string fromUser { get; set; }
	
	public string message { get; set; }
	
	public Color color { get; set; }
	
	public int sitIndex { get; set; }
}
