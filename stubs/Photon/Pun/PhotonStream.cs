// Stand-in for PUN 2's IPunObservable, PhotonStream and PhotonMessageInfo, written for this project.
using System.Collections.Generic;
using Photon.Realtime;
using UnityEngine;

namespace Photon.Pun
{
    /// <summary>A component whose state a PhotonView sends (writing stream) or receives (reading stream).</summary>
    public interface IPunObservable
    {
        void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
    }

    /// <summary>An ordered list of values: written by the owner of a view, read by the others.</summary>
    public class PhotonStream
    {
        readonly bool _isWriting;
        readonly List<object> _data;
        int _readIndex;

        internal PhotonStream(bool write, object[] incomingData)
        {
            _isWriting = write;
            _data = incomingData == null ? new List<object>() : new List<object>(incomingData);
        }

        public bool IsWriting { get { return _isWriting; } }

        public void SendNext(object obj)
        {
            if (!_isWriting)
            {
                Debug.LogError("Error: you cannot write/send to a stream that is being read!");
                return;
            }
            _data.Add(obj);
        }

        public object ReceiveNext()
        {
            if (_isWriting)
            {
                Debug.LogError("Error: you cannot read this stream that you are writing!");
                return null;
            }
            if (_readIndex >= _data.Count)
            {
                Debug.LogError("Error: the stream has no more values to read (read " + _readIndex + " of " + _data.Count + ").");
                return null;
            }
            return _data[_readIndex++];
        }

    }

    /// <summary>Who sent an RPC or a serialization, for which view and when (server time, seconds).</summary>
    public struct PhotonMessageInfo
    {
        readonly Player _sender;
        readonly double _sentServerTime;

        internal PhotonMessageInfo(Player sender, double sentServerTime, PhotonView view)
        {
            _sender = sender;
            _sentServerTime = sentServerTime;
        }

        public override string ToString() { return "[PhotonMessageInfo: Sender='" + _sender + "' Senttime=" + _sentServerTime + "]"; }
    }
}
