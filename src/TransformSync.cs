using System.Globalization;
using UnityEngine;
using DarkRift.Client.Unity;

/// <summary>
/// Mirrors this transform across the lift's network session. On the master it sends its local
/// position and rotation, keyed by its path of names from the root, whenever they change; on a
/// client it applies each pose received for its own path, so the latest one stands.
/// </summary>
public class TransformSync : MonoBehaviour
{
    string path;
    string lastSent;
    UnityClient client;

    void Start()
    {
        path = transform.name;
        for (Transform t = transform.parent; t != null; t = t.parent)
        {
            path = t.name + "/" + path;
        }

        client = UnityClient.instance;
        if (client != null && !UnityClient.isMaster)
        {
            client.MessageReceived += OnMessage;
        }
    }

    void LateUpdate()
    {
        if (client == null || !UnityClient.isMaster)
            return;

        Vector3 p = transform.localPosition;
        Quaternion r = transform.localRotation;
        string line = string.Join(" ", path, F(p.x), F(p.y), F(p.z), F(r.x), F(r.y), F(r.z), F(r.w));
        if (line != lastSent)
        {
            lastSent = line;
            client.Send(line);
        }
    }

    void OnMessage(string line)
    {
        // The path is everything before the last seven numbers.
        string[] parts = line.Split(' ');
        int n = parts.Length - 7;
        if (!this || n < 1 || string.Join(" ", parts, 0, n) != path)
            return;

        float[] v = new float[7];
        for (int i = 0; i < 7; i++)
        {
            v[i] = float.Parse(parts[n + i], CultureInfo.InvariantCulture);
        }
        transform.localPosition = new Vector3(v[0], v[1], v[2]);
        transform.localRotation = new Quaternion(v[3], v[4], v[5], v[6]);
    }

    static string F(float value)
    {
        return value.ToString("R", CultureInfo.InvariantCulture);
    }
}
