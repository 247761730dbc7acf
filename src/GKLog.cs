/*
 * Wraps Unity's Debug calls so messages are logged only when Debug.isDebugBuild is true.
 */
using UnityEngine;
using System;

public class GKLog
{
	
	public GKLog ()
	{
	}
	

        
	public static bool IsDev
	{
		get{
            return Debug.isDebugBuild;
		}
	}
	
	
    public static void Printf(String msg)
    {
        if (IsDev)
        {
            Debug.Log(msg);
        }
    }

    public static void PrintfNet(String msg ,bool isSend)
    {
        if(IsDev)
        {
            // Network messages get a send or receive marker prefix, while errors and warnings get
            // the current local time appended.
            Debug.Log(isSend ? "--- Send ---" + msg : "--- Receive ---" +msg);
        }
    }
	
	public static void PrintfError(String msg)
	{
		if (IsDev)
		{
            Debug.LogError(msg + " , time=" + DateTime.UtcNow.ToLocalTime().ToString());
		}
	}
		
	public static void PrintfWarning(String msg)
	{
        if (IsDev)
        {
            Debug.LogWarning(msg + " , time=" + DateTime.UtcNow.ToLocalTime().ToString());
        }
    }
}
