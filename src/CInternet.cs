/*
 * Reports a connection only when reachability is WiFi; carrier data or none both give false, and
 * the result is also kept in isConnectedToInternet.
 */
using UnityEngine;
using System.Xml.Serialization;

public class CInternet
{
	public bool isConnectedToInternet;

	public CInternet()
	{
		isConnectedToInternet = false;
	}

	void Start () {
	
	}

	public bool TestConnection()
	{
		if(iPhoneSettings.internetReachability == iPhoneNetworkReachability.ReachableViaWiFiNetwork)
		{
			isConnectedToInternet = true;
		}
		else
		{
			isConnectedToInternet = false;
		}
		
		return isConnectedToInternet;
	}

	void Update () {
	
	}
}
