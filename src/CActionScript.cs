/*
 * Forwards this object's enable state to another object by calling the configured method on the
 * target with true when enabled and false when disabled.
 */
using UnityEngine;
using System;

public class CActionScript : MonoBehaviour {
    public SendMesageObject sendMessage;
    
    void OnEnable () {
        if(sendMessage.target != null)
        {
            sendMessage.target.SendMessage(sendMessage.methodName,true);
        }

	}

    void OnDisable()
    {
        if (sendMessage.target != null)
        {
            sendMessage.target.SendMessage(sendMessage.methodName,false);
        }
    }
}
[Serializable]
public class SendMesageObject
{
    public GameObject target;
    public string methodName; 
}
