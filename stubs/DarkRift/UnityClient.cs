// Stand-in for DarkRift's Unity client component (outside code, not had here): the lift's network
// session over TCP on this machine. On Awake it becomes the instance and connects to address:port;
// where nothing listens there, it listens itself and is the master, sending its lines to every
// client that connects. Lines received are handed to scripts on the main thread, in Update.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace DarkRift.Client.Unity
{
    public class UnityClient : MonoBehaviour
    {
        public static UnityClient instance;
        public static bool isMaster;

        public string address = "127.0.0.1";
        public int port = 4296;

        /// <summary>Raised on the main thread for each line received.</summary>
        public event Action<string> MessageReceived;

        readonly List<TcpClient> peers = new List<TcpClient>();
        readonly ConcurrentQueue<string> received = new ConcurrentQueue<string>();
        TcpListener listener;

        void Awake()
        {
            instance = this;
            var client = new TcpClient();
            try
            {
                client.Connect(IPAddress.Parse(address), port);
                isMaster = false;
                Attach(client);
                Debug.Log("network: client of " + address + ":" + port);
            }
            catch (SocketException)
            {
                client.Dispose();
                isMaster = true;
                listener = new TcpListener(IPAddress.Parse(address), port);
                listener.Start();
                new Thread(Accept) { IsBackground = true }.Start();
                Debug.Log("network: master on " + address + ":" + port);
            }
        }

        void Accept()
        {
            try
            {
                while (true)
                    Attach(listener.AcceptTcpClient());
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        void Attach(TcpClient peer)
        {
            lock (peers)
                peers.Add(peer);
            new Thread(() =>
            {
                try
                {
                    var reader = new StreamReader(peer.GetStream());
                    string line;
                    while ((line = reader.ReadLine()) != null)
                        received.Enqueue(line);
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
        }

        /// <summary>The master sends to every client; a client sends to the master.</summary>
        public void Send(string line)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(line + "\n");
            lock (peers)
            {
                foreach (TcpClient peer in peers.ToArray())
                {
                    try { peer.GetStream().Write(bytes, 0, bytes.Length); }
                    catch (IOException) { peers.Remove(peer); }
                    catch (InvalidOperationException) { peers.Remove(peer); }
                }
            }
        }

        void Update()
        {
            while (received.TryDequeue(out string line))
                MessageReceived?.Invoke(line);
        }

        internal override void OnDestroyed()
        {
            listener?.Stop();
            lock (peers)
                foreach (TcpClient peer in peers)
                    peer.Dispose();
            if (instance == this)
            {
                instance = null;
                isMaster = false;
            }
        }
    }
}
