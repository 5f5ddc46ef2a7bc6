// Stand-in for PUN 2's PhotonNetwork, written for this project: one process that is the master client of one local room (offline mode); every callback is queued and delivered on the next frame by a hidden handler.
using System;
using System.Collections.Generic;
using System.Reflection;
using ExitGames.Client.Photon;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace Photon.Pun
{
    /// <summary>
    /// The network as one process sees it. Connecting (ConnectUsingSettings, or OfflineMode = true) puts the client in
    /// offline mode: every room it creates or joins is a new local room, with the local player as actor 1 and master
    /// client. Robots and other game-side players are not network peers here.
    /// Callback timing: state changes at once (InRoom, CurrentRoom, CustomProperties, view ids); the matching callbacks
    /// (OnConnectedToMaster, OnJoinedRoom, OnRoomPropertiesUpdate...) are queued and delivered on the next frame to
    /// every registered MonoBehaviourPunCallbacks. RPCs and PhotonNetwork.Instantiate run at once.
    /// </summary>
    public static class PhotonNetwork
    {
        /// <summary>View ids per actor: actor n owns ids n*1000+1 .. n*1000+999; room and scene views use 1..999.</summary>
        const int MaxViewIds = 1000;
        const string OfflineRoomName = "offline room";

        sealed class PendingCallback
        {
            public int Frame;
            public Action<MonoBehaviourPunCallbacks> Call;
        }

        sealed class BufferedRpc
        {
            public int ViewId;
            public string MethodName;
            public object[] Parameters;
            public int SenderActor;
        }

        /// <summary>Everything the network knows; replaced as a whole when the engine host was reset.</summary>
        sealed class NetState
        {
            public bool Connected;
            public bool OfflineMode;
            public bool InLobby;
            public Room Room;
            public readonly Player LocalPlayer = new Player(-1, true);
            public PhotonHandler Handler;
            public bool HandlerCreated;
            public readonly List<PendingCallback> Pending = new List<PendingCallback>();
            public readonly List<MonoBehaviourPunCallbacks> Targets = new List<MonoBehaviourPunCallbacks>();
            public readonly Dictionary<int, PhotonView> Views = new Dictionary<int, PhotonView>();
            public readonly List<BufferedRpc> Buffer = new List<BufferedRpc>();
            public readonly List<GameObject> Instantiated = new List<GameObject>();
            public readonly Dictionary<int, int> LastViewSubId = new Dictionary<int, int>();
            public float NextSerializeTime;
        }

        static NetState _state = new NetState();
        static readonly Dictionary<string, List<MethodInfo>> _rpcMethods = new Dictionary<string, List<MethodInfo>>();

        /// <summary>The state; if the hidden handler was destroyed (Host.Reset wiped every object), the network starts over.</summary>
        static NetState S
        {
            get
            {
                if (_state.HandlerCreated && !_state.Handler) _state = new NetState();
                return _state;
            }
        }

        // ---------------- settings and state ----------------
        public static int SerializationRate { get; set; } = 10;

        public static Room CurrentRoom { get { return S.Room; } }
        public static Player LocalPlayer { get { return S.LocalPlayer; } }

        public static bool IsMasterClient
        {
            get
            {
                NetState s = S;
                if (s.Room != null) return s.Room.MasterClientId == s.LocalPlayer.ActorNumber;
                return s.OfflineMode;
            }
        }

        public static Player MasterClient
        {
            get
            {
                NetState s = S;
                if (s.Room != null) return s.Room.GetPlayer(s.Room.MasterClientId);
                return s.OfflineMode ? s.LocalPlayer : null;
            }
        }

        /// <summary>Server time in seconds; the local clock here.</summary>
        public static double Time { get { return UnityEngine.Time.realtimeSinceStartup; } }

        /// <summary>Round-trip time to the server in ms: there is none.</summary>
        public static int GetPing() { return 0; }

        // ---------------- connection ----------------
        /// <summary>Connects as the settings of this project say: in offline mode (OnConnectedToMaster follows).</summary>
        public static bool ConnectUsingSettings()
        {
            NetState s = S;
            if (s.Connected)
            {
                Debug.LogWarning("ConnectUsingSettings() failed. Can only connect while in state 'Disconnected'. Current state: " + StateName(s));
                return false;
            }
            Connect(s);
            return true;
        }

        static void Connect(NetState s)
        {
            // Unlike PUN 2, whose ConnectUsingSettings connects to the Photon servers named in the
            // project's server settings, this stub never opens a connection. Connecting always
            // switches on offline mode, so OnConnectedToMaster is the only result.
            s.OfflineMode = true;
            s.Connected = true;
            if (string.IsNullOrEmpty(s.LocalPlayer.UserId)) s.LocalPlayer.UserId = Guid.NewGuid().ToString();
            Raise(t => t.OnConnectedToMaster());
        }

        public static bool JoinLobby(TypedLobby typedLobby = null)
        {
            NetState s = S;
            if (!CanMatchmake(s, "JoinLobby")) return false;
            if (s.InLobby) return true;
            s.InLobby = true;
            Raise(t => t.OnJoinedLobby());
            return true;
        }

        // ---------------- rooms ----------------
        /// <summary>Creates a room and enters it: OnCreatedRoom, then OnJoinedRoom, on the next frame.</summary>
        public static bool CreateRoom(string roomName, RoomOptions roomOptions = null, TypedLobby typedLobby = null, string[] expectedUsers = null)
        {
            NetState s = S;
            if (!CanMatchmake(s, "CreateRoom")) return false;
            EnterRoom(s, string.IsNullOrEmpty(roomName) ? Guid.NewGuid().ToString() : roomName, roomOptions, true);
            return true;
        }

        /// <summary>Joins the named room, creating it when it does not exist (in one process it never does).</summary>
        public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby, string[] expectedUsers = null)
        {
            NetState s = S;
            if (!CanMatchmake(s, "JoinOrCreateRoom")) return false;
            if (string.IsNullOrEmpty(roomName))
            {
                Debug.LogError("JoinOrCreateRoom failed. A roomname is required. If you don't know one, how will you join?");
                return false;
            }
            // Here the room is always a new one and OnCreatedRoom is always raised. PUN 2 online
            // joins an existing room of that name without raising OnCreatedRoom.
            EnterRoom(s, roomName, roomOptions, true);
            return true;
        }

        /// <summary>As in offline mode: enters a new local room (OnJoinedRoom on the next frame).</summary>
        public static bool JoinRandomRoom()
        {
            NetState s = S;
            if (!CanMatchmake(s, "JoinRandomRoom")) return false;
            EnterRoom(s, OfflineRoomName, null, false);
            return true;
        }

        /// <summary>As in offline mode: enters a local room of that name (OnJoinedRoom on the next frame).</summary>
        public static bool JoinRoom(string roomName, string[] expectedUsers = null)
        {
            NetState s = S;
            if (!CanMatchmake(s, "JoinRoom")) return false;
            if (string.IsNullOrEmpty(roomName))
            {
                Debug.LogError("JoinRoom failed. A roomname is required. If you don't know one, how will you join?");
                return false;
            }
            // A room is entered under any name. PUN 2 online fails with OnJoinRoomFailed when no
            // room of that name exists.
            EnterRoom(s, roomName, null, false);
            return true;
        }

        static bool CanMatchmake(NetState s, string operation)
        {
            if (!s.Connected)
            {
                Debug.LogError(operation + " failed. Client is not connected. Call ConnectUsingSettings() or set OfflineMode first.");
                return false;
            }
            if (s.Room != null)
            {
                Debug.LogError(operation + " failed. Client is already in room '" + s.Room.Name + "'. Leave it first.");
                return false;
            }
            return true;
        }

        static void EnterRoom(NetState s, string roomName, RoomOptions options, bool created)
        {
            Room room = new Room(roomName, options);
            s.LocalPlayer.ActorNumber = 1;
            room.AddPlayer(s.LocalPlayer);
            room.MasterClientId = s.LocalPlayer.ActorNumber;
            s.Room = room;
            s.InLobby = false;
            s.NextSerializeTime = 0f;
            if (created) Raise(t => t.OnCreatedRoom());
            Raise(t => t.OnJoinedRoom());
        }

        /// <summary>
        /// Leaves the room: every object of PhotonNetwork.Instantiate is destroyed, buffered RPCs go with the room, scene
        /// views fall back to room views. OnLeftRoom and then OnConnectedToMaster (back on the master) follow next frame.
        /// </summary>
        public static bool LeaveRoom(bool becomeInactive = true)
        {
            NetState s = S;
            if (s.Room == null)
            {
                Debug.LogWarning("PhotonNetwork.LeaveRoom() failed to leave room because this client is not in a room.");
                return false;
            }
            CleanUpRoom(s);
            Raise(t => t.OnLeftRoom());
            Raise(t => t.OnConnectedToMaster());
            return true;
        }

        static void CleanUpRoom(NetState s)
        {
            foreach (GameObject go in s.Instantiated.ToArray())
            {
                if (!go) continue;
                foreach (PhotonView view in go.GetComponentsInChildren<PhotonView>(true)) UnregisterView(view);
                Object.Destroy(go);
            }
            s.Instantiated.Clear();
            s.Buffer.Clear();
            foreach (PhotonView view in new List<PhotonView>(s.Views.Values))
                if (view) view.SetOwnerInternal(0);
            s.Room.RemovePlayer(s.LocalPlayer);
            s.Room = null;
            s.LocalPlayer.ActorNumber = -1;
        }

        /// <summary>Makes another player of the room its master client (OnMasterClientSwitched follows when it changes).</summary>
        public static bool SetMasterClient(Player masterClientPlayer)
        {
            NetState s = S;
            if (s.Room == null)
            {
                Debug.LogError("SetMasterClient failed: not in a room.");
                return false;
            }
            if (masterClientPlayer == null || s.Room.GetPlayer(masterClientPlayer.ActorNumber) != masterClientPlayer)
            {
                Debug.LogError("SetMasterClient failed: " + (masterClientPlayer == null ? "null" : masterClientPlayer.ToString()) + " is not in the room.");
                return false;
            }
            if (s.Room.MasterClientId == masterClientPlayer.ActorNumber) return true;
            s.Room.MasterClientId = masterClientPlayer.ActorNumber;
            Raise(t => t.OnMasterClientSwitched(masterClientPlayer));
            return true;
        }

        // ---------------- instantiation ----------------
        /// <summary>Clones the Resources prefab for the local player: each PhotonView in it gets a fresh id (actor range), the local player as owner, and data.</summary>
        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group = 0, object[] data = null)
        {
            NetState s = S;
            if (s.Room == null)
            {
                Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Client should be in a room. Current connectionStateDetailed: " + StateName(s));
                return null;
            }
            return NetInstantiate(s, prefabName, position, rotation, data, s.LocalPlayer.ActorNumber);
        }

        /// <summary>Clones the Resources prefab as a room object (no owner; the master client controls it). Master client only.</summary>
        public static GameObject InstantiateRoomObject(string prefabName, Vector3 position, Quaternion rotation, byte group = 0, object[] data = null)
        {
            NetState s = S;
            if (s.Room == null)
            {
                Debug.LogError("Failed to InstantiateRoomObject prefab: " + prefabName + ". Client should be in a room. Current connectionStateDetailed: " + StateName(s));
                return null;
            }
            if (!IsMasterClient)
            {
                Debug.LogError("Failed to InstantiateRoomObject prefab: " + prefabName + ". Client is not the MasterClient in this room.");
                return null;
            }
            return NetInstantiate(s, prefabName, position, rotation, data, 0);
        }

        /// <summary>The older name of InstantiateRoomObject.</summary>
        public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, byte group = 0, object[] data = null)
        {
            return InstantiateRoomObject(prefabName, position, rotation, group, data);
        }

        static GameObject NetInstantiate(NetState s, string prefabName, Vector3 position, Quaternion rotation, object[] data, int ownerActorNr)
        {
            GameObject prefab = Resources.Load<GameObject>(prefabName);
            if (prefab == null || prefab.GetComponentsInChildren<PhotonView>(true).Length == 0)
            {
                Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Verify the Prefab is in a Resources folder and has a PhotonView component.");
                return null;
            }
            // The clone is made inactive so that its views have their id, owner and data before Awake runs.
            bool wasActive = prefab.activeSelf;
            GameObject go;
            if (wasActive) prefab.SetActive(false);
            try { go = Object.Instantiate(prefab, position, rotation); }
            finally { if (wasActive) prefab.SetActive(true); }

            foreach (PhotonView view in go.GetComponentsInChildren<PhotonView>(true))
            {
                view.SetOwnerInternal(ownerActorNr);
                view.InstantiationData = data;
                view.ViewID = AllocateViewId(s, ownerActorNr);
            }
            s.Instantiated.Add(go);
            if (wasActive) go.SetActive(true);
            return go;
        }

        // ---------------- destroy ----------------
        /// <summary>Network-destroys the object of the view (see Destroy(GameObject)).</summary>
        public static void Destroy(PhotonView targetView)
        {
            if (targetView == null)
            {
                Debug.LogError("Destroy(targetPhotonView) failed, cause targetPhotonView is null.");
                return;
            }
            Destroy(targetView.gameObject);
        }

        /// <summary>
        /// Destroys a networked object (at the end of the frame, as Object.Destroy): its views leave the registry at once
        /// and their buffered RPCs are dropped. Only its owner or the master client may do this.
        /// </summary>
        public static void Destroy(GameObject targetGo)
        {
            if (targetGo == null) return;
            NetState s = S;
            PhotonView view = targetGo.GetComponent<PhotonView>();
            if (view == null)
            {
                Debug.LogError("Failed to 'network-remove' GameObject because has no PhotonView components: " + targetGo);
                return;
            }
            if (s.Room != null && !view.IsMine && !IsMasterClient)
            {
                Debug.LogError("Failed to 'network-remove' GameObject. Client is neither owner nor MasterClient taking over for owner who left: " + view);
                return;
            }
            foreach (PhotonView v in targetGo.GetComponentsInChildren<PhotonView>(true))
            {
                int id = v.ViewID;
                s.Buffer.RemoveAll(b => b.ViewId == id);
                UnregisterView(v);
            }
            s.Instantiated.Remove(targetGo);
            Object.Destroy(targetGo);
        }

        // ---------------- view registry ----------------
        internal static Player PlayerByActor(int actorNr)
        {
            if (actorNr == 0) return null;
            NetState s = S;
            if (s.Room != null) return s.Room.GetPlayer(actorNr);
            return s.LocalPlayer.ActorNumber == actorNr ? s.LocalPlayer : null;
        }

        internal static void RegisterView(PhotonView view)
        {
            if (view.ViewID == 0) return;
            NetState s = S;
            PhotonView listed;
            if (s.Views.TryGetValue(view.ViewID, out listed) && listed != view && listed)
                Debug.LogError("PhotonView ID duplicate found: " + view.ViewID + ". New: " + view + " old: " + listed + ". Maybe one wasn't destroyed on scene load?!");
            s.Views[view.ViewID] = view;
        }

        internal static void UnregisterView(PhotonView view)
        {
            NetState s = S;
            PhotonView listed;
            if (s.Views.TryGetValue(view.ViewID, out listed) && ReferenceEquals(listed, view)) s.Views.Remove(view.ViewID);
        }

        internal static void ViewIdChanged(PhotonView view, int oldId)
        {
            NetState s = S;
            PhotonView listed;
            if (oldId != 0 && s.Views.TryGetValue(oldId, out listed) && ReferenceEquals(listed, view)) s.Views.Remove(oldId);
            RegisterView(view);
        }

        /// <summary>The lowest free scene view id (1..999).</summary>
        internal static int AllocateSceneViewId()
        {
            NetState s = S;
            for (int id = 1; id < MaxViewIds; id++)
                if (!s.Views.ContainsKey(id) || !s.Views[id]) return id;
            Debug.LogError("AllocateSceneViewId() failed: all " + (MaxViewIds - 1) + " scene view ids are in use.");
            return 0;
        }

        /// <summary>The next free id of the actor's range (room objects: actor 0), going round and skipping ids in use.</summary>
        static int AllocateViewId(NetState s, int actorNr)
        {
            int last;
            s.LastViewSubId.TryGetValue(actorNr, out last);
            for (int i = 1; i < MaxViewIds; i++)
            {
                int sub = (last + i - 1) % (MaxViewIds - 1) + 1;
                int id = actorNr * MaxViewIds + sub;
                PhotonView listed;
                if (s.Views.TryGetValue(id, out listed) && listed) continue;
                s.LastViewSubId[actorNr] = sub;
                return id;
            }
            Debug.LogError("AllocateViewId() failed: actor " + actorNr + " is out of view ids.");
            return 0;
        }

        // ---------------- RPC ----------------
        internal static void Rpc(PhotonView view, string methodName, RpcTarget target, Player targetPlayer, object[] parameters)
        {
            NetState s = S;
            if (!view)
            {
                Debug.LogError("RPC \"" + methodName + "\" not sent: its PhotonView was destroyed.");
                return;
            }
            if (s.Room == null)
            {
                Debug.LogWarning("RPCs can only be sent in rooms. Call of \"" + methodName + "\" gets executed locally only, if at all.");
                return;
            }
            if (view.ViewID == 0)
            {
                Debug.LogError("Illegal view ID:" + view.ViewID + " method: " + methodName + " GO:" + view.gameObject.name);
                return;
            }
            if (parameters == null) parameters = new object[0];

            bool runHere;
            if (targetPlayer != null) runHere = targetPlayer == s.LocalPlayer;
            else
            {
                switch (target)
                {
                    case RpcTarget.All:
                    case RpcTarget.AllViaServer:
                    case RpcTarget.AllBuffered:
                    case RpcTarget.AllBufferedViaServer:
                        runHere = true;
                        break;
                    case RpcTarget.MasterClient:
                        runHere = IsMasterClient;
                        break;
                    // Others, OthersBuffered and a target player other than the local one run
                    // nothing here. PUN 2 sends such calls to the other clients of the room.
                    default:
                        runHere = false;
                        break;
                }
                // Buffered calls are stored but never replayed, since no other client ever joins.
                // They are only dropped again by Destroy and on leaving the room. PUN 2 sends
                // buffered RPCs to players who join later.
                if (target == RpcTarget.AllBuffered || target == RpcTarget.AllBufferedViaServer || target == RpcTarget.OthersBuffered)
                    s.Buffer.Add(new BufferedRpc { ViewId = view.ViewID, MethodName = methodName, Parameters = parameters, SenderActor = s.LocalPlayer.ActorNumber });
            }
            if (runHere) ExecuteRpc(view, methodName, parameters, new PhotonMessageInfo(s.LocalPlayer, Time, view));
        }

        /// <summary>Calls the [PunRPC] method of that name on every MonoBehaviour of the view's object that has one.</summary>
        static void ExecuteRpc(PhotonView view, string methodName, object[] parameters, PhotonMessageInfo info)
        {
            bool anyNamed = false;
            foreach (MonoBehaviour mb in view.gameObject.GetComponents<MonoBehaviour>())
            {
                if (!mb) continue;
                List<MethodInfo> methods = RpcMethods(mb.GetType(), methodName);
                if (methods.Count == 0) continue;
                anyNamed = true;
                object[] callArgs = null;
                MethodInfo match = null;
                foreach (MethodInfo m in methods)
                    if (TryBind(m, parameters, info, out callArgs)) { match = m; break; }
                if (match == null)
                {
                    Debug.LogError("PhotonView with ID " + view.ViewID + " has no (non-static) method \"" + methodName + "\" that takes "
                        + parameters.Length + " argument(s): " + DescribeTypes(parameters));
                    continue;
                }
                try { match.Invoke(mb, callArgs); }
                catch (TargetInvocationException ex) { LogException(ex.InnerException ?? ex); }
            }
            if (!anyNamed)
                Debug.LogError("RPC method '" + methodName + "(" + DescribeTypes(parameters) + ")' not found on object with PhotonView " + view.ViewID
                    + ". Implement as non-static. Apply [PunRPC]. Components on children are not found.");
        }

        static List<MethodInfo> RpcMethods(Type type, string methodName)
        {
            string key = type.AssemblyQualifiedName + ":" + methodName;
            List<MethodInfo> list;
            if (_rpcMethods.TryGetValue(key, out list)) return list;
            list = new List<MethodInfo>();
            HashSet<string> signatures = new HashSet<string>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != methodName || m.IsGenericMethodDefinition || !Attribute.IsDefined(m, typeof(PunRPC), true)) continue;
                    List<string> names = new List<string>();
                    foreach (ParameterInfo p in m.GetParameters()) names.Add(p.ParameterType.FullName);
                    if (signatures.Add(string.Join(",", names))) list.Add(m);
                }
            }
            _rpcMethods[key] = list;
            return list;
        }

        static bool TryBind(MethodInfo m, object[] args, PhotonMessageInfo info, out object[] callArgs)
        {
            callArgs = null;
            ParameterInfo[] ps = m.GetParameters();
            int n = args.Length;
            bool withInfo = ps.Length == n + 1 && ps[n].ParameterType == typeof(PhotonMessageInfo);
            if (ps.Length != n && !withInfo) return false;
            object[] bound = new object[ps.Length];
            for (int i = 0; i < n; i++)
                if (!Fit(ps[i].ParameterType, args[i], out bound[i])) return false;
            if (withInfo) bound[n] = info;
            callArgs = bound;
            return true;
        }

        static bool Fit(Type type, object arg, out object value)
        {
            value = arg;
            if (arg == null) return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
            if (type.IsInstanceOfType(arg)) return true;
            if (type.IsEnum && arg.GetType() == Enum.GetUnderlyingType(type))
            {
                value = Enum.ToObject(type, arg);
                return true;
            }
            return false;
        }

        static string DescribeTypes(object[] args)
        {
            List<string> names = new List<string>();
            foreach (object a in args) names.Add(a == null ? "null" : a.GetType().Name);
            return string.Join(", ", names);
        }

        // ---------------- callbacks ----------------
        internal static void AddCallbackTarget(MonoBehaviourPunCallbacks target)
        {
            NetState s = S;
            if (!s.Targets.Contains(target)) s.Targets.Add(target);
        }

        internal static void RemoveCallbackTarget(MonoBehaviourPunCallbacks target) { S.Targets.Remove(target); }

        internal static void RaiseRoomPropertiesUpdate(Hashtable propertiesThatChanged)
        {
            Raise(t => t.OnRoomPropertiesUpdate(propertiesThatChanged));
        }

        /// <summary>Queues a callback for the next frame.</summary>
        static void Raise(Action<MonoBehaviourPunCallbacks> call)
        {
            NetState s = S;
            EnsureHandler(s);
            s.Pending.Add(new PendingCallback { Frame = UnityEngine.Time.frameCount, Call = call });
        }

        static void EnsureHandler(NetState s)
        {
            if (s.Handler) return;
            GameObject go = new GameObject("PhotonMono");
            go.hideFlags = HideFlags.HideInHierarchy;
            s.Handler = go.AddComponent<PhotonHandler>();
            Object.DontDestroyOnLoad(go);
            s.HandlerCreated = true;
        }

        /// <summary>Delivers, in order, the callbacks queued before this frame to every registered target (the handler's Update).</summary>
        internal static void DispatchCallbacks()
        {
            NetState s = S;
            int frame = UnityEngine.Time.frameCount;
            List<PendingCallback> ready = new List<PendingCallback>();
            foreach (PendingCallback p in s.Pending) if (p.Frame < frame) ready.Add(p);
            if (ready.Count == 0) return;
            s.Pending.RemoveAll(p => p.Frame < frame);
            foreach (PendingCallback p in ready)
            {
                foreach (MonoBehaviourPunCallbacks target in s.Targets.ToArray())
                {
                    if (!target)
                    {
                        s.Targets.Remove(target);
                        continue;
                    }
                    try { p.Call(target); }
                    catch (Exception ex) { LogException(ex); }
                }
            }
        }

        /// <summary>At SerializationRate, has every IPunObservable on the views this client controls write its state (nobody reads it here).</summary>
        internal static void RunSerialization()
        {
            NetState s = S;
            if (s.Room == null) return;
            float now = UnityEngine.Time.realtimeSinceStartup;
            if (now < s.NextSerializeTime) return;
            s.NextSerializeTime = now + 1f / Mathf.Max(1, SerializationRate);
            foreach (PhotonView view in new List<PhotonView>(s.Views.Values))
            {
                if (!view || !view.isActiveAndEnabled || !view.IsMine) continue;
                IPunObservable[] observed = view.gameObject.GetComponents<IPunObservable>();
                if (observed.Length == 0) continue;
                // The written stream is dropped after the observers fill it. PUN 2 sends it to the
                // other clients of the room, whose views read it.
                PhotonStream stream = new PhotonStream(true, null);
                PhotonMessageInfo info = new PhotonMessageInfo(s.LocalPlayer, Time, view);
                foreach (IPunObservable o in observed)
                {
                    try { o.OnPhotonSerializeView(stream, info); }
                    catch (Exception ex) { LogException(ex); }
                }
            }
        }

        static void LogException(Exception ex)
        {
            Host.Exceptions.Add(ex);
            Debug.LogException(ex);
        }

        static string StateName(NetState s)
        {
            if (!s.Connected) return "Disconnected";
            if (s.Room != null) return "Joined";
            return s.InLobby ? "JoinedLobby" : "ConnectedToMasterServer";
        }
    }
}
