/*
 * Downloads a video file once over a raw HTTP connection and then plays it, falling back to the
 * game scenes when that cannot happen. downloaderInitializer sends setLocaManager with the
 * progress label. init writes the GET request, parses status and Content-Length from the header,
 * and opens the target file; FixedUpdate then streams the body into that file and shows a
 * percentage. On a full download it sets the videoDownloaded flag and sends init again, which now
 * finds the file and loads the video scene.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System;

public class downloader : MonoBehaviour {
	public string host = "www.synonix.com";
	public string uri = "/files/monkey/LearnToFlyTemp/testExportL2F.mp4";
	public GUIText texte;
	uint contentLength;
	NetworkStream networkStream;
	FileStream fileStream;
	Socket client;
	int n;  
	int read; 
	float percent;
	bool isDownloading;
	bool connectionClosed;
	string loadingText;
	int isAllreadyDownloaded;
	void Awake(){
		// A file left without the completion flag is treated as partial and deleted, so init
		// starts the download over.
		isAllreadyDownloaded = PlayerPrefs.GetInt ("videoDownloaded");
		if (File.Exists (Application.persistentDataPath + "/download.mp4") && isAllreadyDownloaded == 0) {
			File.Delete (Application.persistentDataPath + "/download.mp4");
		}
	}
	void setLocaManager(string str){
		loadingText = str;
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			init ();
		} else {

            if (PlayerPrefs.GetInt("playFirstTime") == 0)
                Application.LoadLevel("Game");
            else
                Application.LoadLevel("newMap");
		}
	}
	void init(){
		if (!File.Exists(Application.persistentDataPath+"/download.mp4")){
			Debug.Log("FILE DOESN'T EXIST");
			isDownloading = true;
			string request = "GET " + uri.Replace(" ", "%20") + " HTTP/1.1\r\n" + "Host: " + host + "\r\n" + "User-Agent: undefined\r\n" + "Connection: close\r\n" + "\r\n";
			Debug.Log(request);
			client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			client.Connect(host, 80);
			networkStream = new NetworkStream(client);
			byte[] bytesSent = Encoding.Default.GetBytes(request);
			networkStream.Write(bytesSent, 0, bytesSent.Length);
			
			BinaryReader br = new BinaryReader(networkStream, System.Text.Encoding.Default);
			
			string header = string.Empty;
			string line;
			
			do
			{
				line = string.Empty;
				char c;
				
				// Reads one header line up to CR, then the next ReadChar drops the LF; an empty
				// line marks the end of the header.
				while (true)
				{
					c = br.ReadChar();
					if (c == '\r')
						break;
					line += c;
				}
				
				c = br.ReadChar();
				
				header += line + "\r\n";
				
			}
			while (line.Length > 0);
			
			Debug.Log(header);
			
			Regex regex = new Regex(@"(?<=Content-Length:\s)\d+", RegexOptions.IgnoreCase);
			Match lengthMatch = regex.Match(header);
			// Example: a status line of 'HTTP/1.1 200 OK' with 'Content-Length: 5000' passes and
			// sets contentLength to 5000. Any other status, or a missing length, falls back to the
			// game scenes.
			if (!Regex.IsMatch(header, @"^HTTP/\d\.\d\s+200\b") || !lengthMatch.Success) {
				isDownloading = false;
				client.Close();
				if (PlayerPrefs.GetInt("playFirstTime") == 0)
					Application.LoadLevel("Game");
				else
					Application.LoadLevel("newMap");
				return;
			}
			contentLength = uint.Parse(lengthMatch.Value);
			
			fileStream = new FileStream(Application.persistentDataPath+"/download.mp4", FileMode.Create);
		}else{
			isDownloading = false;
			gameObject.SendMessage("killMusic");
			Debug.Log("FILEEXIST");
			Application.LoadLevel("Demo_FullScreen");
		}
	}
	void FixedUpdate(){
		if (isDownloading) {
			// 0x40000 is 262144 bytes, the most read in one fixed step.
			byte[] buffer = new byte[0x40000];
			if (n < contentLength && !connectionClosed) {
				if (networkStream.DataAvailable) {
					read = (int)networkStream.Read (buffer, 0, buffer.Length);
					n += read;
					fileStream.Write (buffer, 0, read);
				} else if (client.Poll (0, SelectMode.SelectRead) && client.Available == 0) {
					connectionClosed = true;
				}
                
                                // Example: 131072 of 262144 bytes floors to 50 %.
                                percent = Mathf.Floor(((float)n/contentLength)*100f);
				texte.text = loadingText+": "+percent+" %";
			} else {
				fileStream.Flush ();
				fileStream.Close ();
				client.Close();
                // Only a complete body counts. A short one leaves the flag at 0, so Awake deletes
                // the file on the next launch.
                if (percent >= 100)
                {
					isDownloading = false;
					PlayerPrefs.SetInt ("videoDownloaded", 1);
					gameObject.SendMessage ("init");
				} else {
                    if (PlayerPrefs.GetInt("playFirstTime") == 0)
                        Application.LoadLevel("Game");
                    else
                        Application.LoadLevel("newMap");
                }
			}
		}
	}
}
