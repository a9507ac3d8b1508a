using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Sends a save file to the game server with a support ticket. The file is packed as a header of
/// five fields separated by Constants.SAVE_SPACER - file key (the MD5 checksum of the file, 32 hex
/// digits), save version (4 digits), uncompressed and compressed sizes (8 digits each) and a Unix
/// timestamp (10 digits), 66 characters in all (Constants.CONST_SAVE_POINTER_AFTER_CHECKSUM) -
/// followed by the gzip-compressed file in base 64. The text goes up in chunks of
/// Constants.CONST_SAVE_FILE_CHUNK_SIZE characters, one request each, in order.
/// </summary>
public class SaveFileUpload
{
    List<string> chunks = new List<string>();
    Dictionary<string, string> request;

    public SaveFileUpload()
    {
    }

    public void StartTicketFileUpload(string fileName, int saveId, int ticketID)
    {
        string path = Path.Combine(Application.persistentDataPath, fileName);
        if (!File.Exists(path))
        {
            Debug.LogError("SaveFileUpload::StartTicketFileUpload() - no save file " + path);
            return;
        }
        string packed = Pack(File.ReadAllBytes(path));
        chunks = new List<string>();
        for (int i = 0; i < packed.Length; i += Constants.CONST_SAVE_FILE_CHUNK_SIZE)
        {
            chunks.Add(packed.Substring(i, Math.Min(Constants.CONST_SAVE_FILE_CHUNK_SIZE, packed.Length - i)));
        }
        request = new Dictionary<string, string>
        {
            { "action", "uploadsavefile" },
            { "custid", PlayerPrefs.GetString(Constants.PREFS_SERVER_CID) },
            { "ticketid", ticketID.ToString() },
            { "saveid", saveId.ToString() },
            { "filename", fileName },
            { "chunks", chunks.Count.ToString() }
        };
        SendChunk(0);
    }

    static string Pack(byte[] file)
    {
        byte[] compressed;
        using (MemoryStream output = new MemoryStream())
        {
            using (GZipStream gzip = new GZipStream(output, CompressionLevel.Optimal))
            {
                gzip.Write(file, 0, file.Length);
            }
            compressed = output.ToArray();
        }
        string payload = Convert.ToBase64String(compressed);
        string key;
        using (MD5 md5 = MD5.Create())
        {
            key = BitConverter.ToString(md5.ComputeHash(file)).Replace("-", string.Empty).ToLowerInvariant();
        }
        char s = Constants.SAVE_SPACER;
        long timestamp = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        string header = key + s + Save.saveVersion.ToString("D4") + s + Math.Min(file.Length, 99999999).ToString("D8") + s
                        + Math.Min(payload.Length, 99999999).ToString("D8") + s + timestamp.ToString("D10");
        return header + payload;
    }

    void SendChunk(int index)
    {
        if (index >= chunks.Count)
        {
            return;
        }
        Dictionary<string, string> form = new Dictionary<string, string>(request);
        form["chunk"] = index.ToString();
        form["data"] = chunks[index];
        new AjaxRequest().Post(form, response =>
        {
            if (Helpers.WebRequestSuccessful(response))
            {
                SendChunk(index + 1);
            }
            else
            {
                Debug.LogError("SaveFileUpload - chunk " + index + " of " + chunks.Count + " failed: " + response.error);
            }
        });
    }
}
