// Stand-in for the Amplitude Unity SDK (global Amplitude): events are logged and kept.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Amplitude
{
	public class Event
	{
		public string Name;
		public IDictionary<string, object> Properties;
	}

	static Amplitude instance;

	public static Amplitude Instance
	{
		get
		{
			if (instance == null)
				instance = new Amplitude();
			return instance;
		}
	}

	public static List<Event> Events = new List<Event>();

	public bool logging { get; set; }
	public string apiKey;

	public void init(string apiKey)
	{
		this.apiKey = apiKey;
		Host.Write("Amplitude.init");
	}

	public void logEvent(string evt)
	{
		logEvent(evt, null);
	}

	public void logEvent(string evt, IDictionary<string, object> properties)
	{
		// Events stay in memory only, unlike the Amplitude SDK, which queues them and uploads them
		// to its servers.
		Events.Add(new Event { Name = evt, Properties = properties });
		Host.Write("Amplitude.logEvent " + evt);
	}

	internal static void Reset()
	{
		instance = null;
		Events.Clear();
	}
}
