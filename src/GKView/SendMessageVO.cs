/*
 * Settings for a text input dialog. callBack receives the entered text and returns a bool.
 */
using System;

namespace GKView {
public class SendMessageVO : GKViewVO{
	
	public string title ;
	public string defaultValue ;
	public string value ;
	public string btnLabel ;
	public Func<string,bool> callBack ;
	public int characterLimit;
	public SendMessageVO(string title, Func<string,bool> callBack, string defaultValue = "" , string value = "" , string btnLabel = "" , int characterLimit = 0) :base(){
		this.title=title;
		this.defaultValue=defaultValue;
		this.callBack=callBack;
		this.value=value;
		this.btnLabel=btnLabel;
		this.characterLimit=characterLimit;
	}
}
}
