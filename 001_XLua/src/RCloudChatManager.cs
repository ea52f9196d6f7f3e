/*
 * Connects the player to the RongCloud chat service, joins the world chat room and a team group,
 * and sends text, command and operation messages for the player. Awake hooks the static
 * RongCloudManager callbacks and Release unhooks them, and incoming, history and send-result
 * callbacks are all handed to RCChatMessageHandler. A missing or rejected token, or a connection
 * under another user id, leads to a GetToken request through Client instead of a connect.
 * tempGroupId stops group history from being fetched twice, and forbiddenTime with updateTime
 * holds the current mute expiry.
 */
using UnityEngine;
using System.Collections.Generic;
using RongCloud;

public class RCloudChatManager : MonoSingleton<RCloudChatManager> {
	//使用公共频道名称
	public const string worldChatRoom = "EF3_New";
	/// <summary>
	/// Group whose history was last requested. Disconnect clears it, so the next fetch after
	/// reconnecting runs again.
	/// </summary>
	private string tempGroupId;
	/// <summary>
	/// Mute expiry compared with TimeManager server time, and 0 until an update arrives.
	/// </summary>
	private double forbiddenTime = 0;
	/// <summary>
	/// Stamp of the last accepted mute update, so an older update arriving late can't overwrite a
	/// newer one.
	/// </summary>
	private double updateTime = 0;
	private static int incrementCount = 10; //加载历史记录的数量
	/// <summary>
	/// Page size used for every text and group-op history fetch.
	/// </summary>
	private static int initMsgCount = 100; //第一次加载聊天记录的数量
	private static int initBattleMsgCount = 10; //第一次加载战斗信息的数量
	private void Awake(){
		// The object survives scene loads, so the static event subscriptions below keep firing
		// into one live instance. Release removes the same nine handlers.
		DontDestroyOnLoad(this);
		
		RongCloudManager.onConnectSuccessEvent += onConnectSuccessEvent;
		RongCloudManager.onTokenIncorrectEvent += onTokenIncorrectEvent;
		RongCloudManager.onConnectFailedEvent += onConnectFailedEvent;
		RongCloudManager.onConnectionStatusChangedEvent += onConnectionStatusChangedEvent;
		RongCloudManager.onReceivedEvent += onReceivedEvent;
		RongCloudManager.onSendMessageSuccessEvent += onSendMessageSuccessEvent;
		RongCloudManager.onSendMessageResultEvent += onSendMessageResultEvent;
		RongCloudManager.onSendMessageFailedEvent += onSendMessageFailedEvent;
		RongCloudManager.onGetHistoryMessagesSuccessEvent += onGetHistoryMessagesSuccessEvent;
		
	}

    /// <summary>
    /// 连接融云
    /// </summary>
	public void Connect(){
		string token = LocalUserProfileManager.inst.Token;
		// Logs only whether a token exists, never its value.
		MyDebug.Debug.Log (string.Format("Token :[{0}] ", string.IsNullOrEmpty(token) ? "none" : "set"));
		if (string.IsNullOrEmpty(token)) {
			// With no stored token there is nothing to connect with, so a fresh token is requested
			// from the game server first.
			Client.inst.RequestWithoutMask ("GetToken");
		} else {
			ConnectToRCloud(token);
		}
	}

    /// <summary>
    /// 已token连接融云
    /// </summary>
    /// <param name="token"> 接口返回的融云identifier</param>
	private void ConnectToRCloud (string token){
		// Logs the status as read at call time, before connecting.
		MyDebug.Debug.Log ("ConnectToRCloud : " + connectState);
		RongCloudBinding.ConnectWithToken (token);
	}
	/// <summary>
	/// Read from the binding on each access and never cached, so it reflects the SDK's state at
	/// that moment.
	/// </summary>
	public ConnectionStatus connectState{
		get{
			return RongCloudBinding.GetConnectionStatus();
		}
	}
    /// <summary>
    /// 退出聊天服务器
    /// </summary>
	public void Disconnect(){
		RongCloudBinding.Disconnect ();
		// Clearing this lets GetInitGroupMessages fetch the same group again after reconnecting.
		tempGroupId = null;

		MonoBehaviourSingleton<RCChatMessageHandler>.inst.ClearChatRoomMsg ();
		MonoBehaviourSingleton<RCChatMessageHandler>.inst.ClearTeamMsg ();
	}
    /// <summary>
    /// 更新token
    /// </summary>
    /// <param name="data"></param>
	public void UpdateToken(object data){
		// Expects a JSON object whose code is "200" and which carries a token. Anything else,
		// including unparsable text, only logs an error.
		Dictionary<string,object> answer = MiniJSON.Json.Deserialize ( data.ToString() ) as Dictionary<string,object>;
		if (answer != null && answer.ContainsKey("code") && answer["code"].ToString() == "200") {
			string token = answer ["token"].ToString ();
			// Saved before connecting, so a later Connect call can reuse it without another
			// request.
			LocalUserProfileManager.inst.Token = token;
			LocalUserProfileManager.inst.Save ();
			ConnectToRCloud (token);
		} else {
			MyDebug.Debug.LogError("UpdateToken Failed");
		}
	}
    /// <summary>
    /// 进入聊天室，群聊和队聊大于6级才开启
    /// </summary>
    public void JoinChatRoom(){
		// Below level 6, or while not connected, this does nothing. onConnectSuccessEvent calls it
		// again after each successful connect under the player's id.
		if (UserProfile.inst.Level >= 6 && connectState == ConnectionStatus.ConnectionStatus_Connected) {
			RongCloudBinding.joinChatRoom (RCloudChatManager.worldChatRoom, 0);
		}
	}
    /// <summary>
    /// 离开聊天室
    /// </summary>
	public void LeaveChatRoom(){
		RongCloudBinding.QuitChatRoom (RCloudChatManager.worldChatRoom);
		// Local chat-room messages are dropped on leaving, so a rejoin starts from an empty list.
		MonoBehaviourSingleton<RCChatMessageHandler>.inst.ClearChatRoomMsg ();
	}
    /// <summary>
    /// 从聊天服务器检取历史消息
    /// </summary>
    /// <param name="groupId"></param>
    public void GetInitGroupMessages(string groupId){

        // Runs once per group: calling with "42" twice fetches only once, until Disconnect or a
        // different group resets tempGroupId. Results arrive later through
        // onGetHistoryMessagesSuccessEvent.
        if (connectState == ConnectionStatus.ConnectionStatus_Connected && tempGroupId != groupId){
            tempGroupId = groupId;
            GetHistoryTextMessages (groupId);
            // Only text and group-op history are loaded here, each up to initMsgCount messages.
            GetHistoryGroupOpMessages(groupId);
        }

	}
    private void GetHistoryTextMessages(string groupId){
		RongCloudBinding.GetHistorySpecialMessages (ConversationType.ConversationType_GROUP, groupId, "RC:TxtMsg", -1, initMsgCount);
	}
    private void GetHistoryTeamOpMessages(string groupId){
		RongCloudBinding.GetHistorySpecialMessages (ConversationType.ConversationType_GROUP, groupId, "VL:TeamOp", -1, initMsgCount);
	}
	
	private void GetHistoryGroupOpMessages(string groupId){
		RongCloudBinding.GetHistorySpecialMessages (ConversationType.ConversationType_GROUP, groupId, "VOLV:GroupOp", -1, initMsgCount);
	}
    private void GetHistoryCmdNtfMessages(string groupId){
		// Battle commands use the smaller initBattleMsgCount page.
		RongCloudBinding.GetHistorySpecialMessages (ConversationType.ConversationType_GROUP, groupId, "RC:CmdNtf", -1, initBattleMsgCount);
	}

	/// <summary>
	/// A session opened under another user's id is dropped and a token for the current user is
	/// requested, so chat never runs as the wrong player.
	/// </summary>
	private void onConnectSuccessEvent(string id){
		MyDebug.Debug.Log ("onConnectSuccessEvent : " + id);
		//如果连接的id是当前玩家的id
		if (id == UserProfile.inst.id.ToString ()) {
			JoinChatRoom ();
			if (Singleton<TeamManager>.inst.IsInTeam) {
				// Team history is loaded only when the player is already in a team at connect
				// time.
				GetInitGroupMessages(Singleton<TeamManager>.inst.TeamId.ToString ());
			}
			//如果id不一致 则清除登录记录 从服务器获取最新token进行登录
		} else {
			Disconnect ();
			Client.inst.RequestWithoutMask ("GetToken");
		}
	}
	private void onConnectFailedEvent(ConnectErrorCode errorCode){
		MyDebug.Debug.Log ("onConnectFailedEvent : " + errorCode);
		// Only an invalid channel triggers a logout, and other error codes are just logged.
		if (errorCode == ConnectErrorCode.RC_NET_CHANNEL_INVALID) {
			RongCloudBinding.Logout ();
		}
	}
	private void onTokenIncorrectEvent(){
		MyDebug.Debug.LogError ("onTokenIncorrectEvent" );
		// A rejected token is replaced by requesting a new one from the game server.
		Client.inst.RequestWithoutMask ("GetToken");
	}
	private void onConnectionStatusChangedEvent(ConnectionStatus status){
		MyDebug.Debug.Log ("onConnectionStatusChangedEvent : " + status);
	}

	#region MessageReceive
	//获取历史记录的回调
	private void onGetHistoryMessagesSuccessEvent(List<RCMessage> messages){
		// Null or empty history results are ignored.
		if (messages != null && messages.Count > 0) {
			MonoBehaviourSingleton<RCChatMessageHandler>.inst.ProcessMessages (messages);
		}
	}
    /// <summary>
    /// 收到新消息时
    /// </summary>
    /// <param name="message"></param>
	private void onReceivedEvent(RCMessage message){
		if (message != null) {
			// A single message is wrapped in a one-item list so it follows the same path as
			// history batches.
			MonoBehaviourSingleton<RCChatMessageHandler>.inst.ProcessMessages (new List<RCMessage>(1){message});
		}
	}
	//成功发送消息回调
	private void onSendMessageSuccessEvent(long messageId){
		if (messageId != 0) {
			// Marks the pending message with this id as sent, and a zero id is ignored.
			MonoBehaviourSingleton<RCChatMessageHandler>.inst.ProcessMessage (messageId, true);
		}
	}
	//发送消息结果回调
	private void onSendMessageResultEvent(RCMessage message){
		if (message != null) {
			MonoBehaviourSingleton<RCChatMessageHandler>.inst.ProcessMessages (new List<RCMessage>(1){message});
		}
	}
	//消息发送失败实践回调
	private void onSendMessageFailedEvent(long messageId, RCErrorCode errorCode){
		if (messageId != 0) {
			// Reports the message as failed the same way, and the error code isn't passed on.
			MonoBehaviourSingleton<RCChatMessageHandler>.inst.ProcessMessage (messageId,false);
		}
	}


	#endregion

	#region Blacklist
    /// <summary>
    /// 屏蔽用户
    /// </summary>
    /// <param name="blackUserId"></param>
	public void AddToBlackList(string blackUserId){
		RongCloudBinding.AddToBlacklist (blackUserId);
	}
    public void GetBlackList(){
	}
    /// <summary>
    /// 取消用户屏蔽
    /// </summary>
    /// <param name="blackUserId"></param>
	public void RemoveFromBlackList(string blackUserId){
		RongCloudBinding.RemoveFromBlacklist (blackUserId);
	}

	#endregion

	#region MessagesSend

	/// <summary>
	/// Builds the JSON extra attached to text and op messages: avatar, name, and a tag with a "#"
	/// prefix, so tag "A1B2" becomes "#A1B2". The capacity of 6 matches the most keys it can hold.
	/// </summary>
	public string MakeMsgExtra(bool addServer = false){
        Dictionary<string, string> extraData = new Dictionary<string, string>(6) {
			{"avatar", UserProfile.inst.UserAvatar},
			{"name", UserProfile.inst.UserAlias},
			{"tag", "#" + UserProfile.inst.PlayerTag}
		};
		//if send msg for team, then add server
		if (addServer) {
			// Adds the Photon server's region as text. Only SendWorldMessage passes true, so team
			// messages don't carry it.
			extraData.Add("server", ServerSettings.FindRegionOfServerAddress (MonoSingleton<PhotonMatchingManager>.inst.ServerAddress).ToString ());
		}
		// Team avatar and name are added whenever the player is in a team, for world and team
		// messages alike.
		if (Singleton<TeamManager>.inst.IsInTeam) {
			extraData.Add ("teamAvatar", Singleton<TeamManager>.inst.TeamAvatar);
			extraData.Add ("teamName", Singleton<TeamManager>.inst.TeamName);
		}
		return MiniJSON.Json.Serialize (extraData);
	}

	public void UpdateForbiddenTextTime(string forbiddenTime, double updateTime){
		// Only a strictly newer updateTime is accepted, so after 100 is stored, an update stamped
		// 90 or 100 is ignored. The time text must parse as a double or this throws.
		if (updateTime > this.updateTime) {
			this.updateTime = updateTime;
			this.forbiddenTime = double.Parse (forbiddenTime);
		}
	}

    /// <summary>
    /// 消息是否被禁言
    /// </summary>
    /// <returns></returns>
	public bool Forbiddened(){
		// Returns true and shows a dialog while server time is before the expiry. The send methods
		// here don't call it.
		if (MonoBehaviourSingleton<TimeManager>.inst.ServerTime < this.forbiddenTime) {
			MyDebug.Debug.LogError ("Forbidden text");
			double totalSec = this.forbiddenTime - MonoBehaviourSingleton<TimeManager>.inst.ServerTime;
			// Remaining seconds become whole minutes in the dialog: expiry 1000 and server time
			// 910 give 90 seconds, which is 1.5, shown as "2".
			double min = totalSec / 60;
			ConfirmDialogPage.Show ("Tip", MonoBehaviourSingleton<LanguageManager>.inst.GetValue ("ForbiddenTextMsg", min.ToString ("F0")),"OK", null);
			return true;
		}
		return false;
	}
    /// <summary>
    /// 发送世界聊天消息
    /// </summary>
    /// <param name="content"> 消息内容</param>
	public void SendWorldMessage(string content){
		// Empty or null text isn't sent, and world messages carry the server region in their
		// extra.
		if (!string.IsNullOrEmpty (content)) {
			RongCloudBinding.SendTextMessage (ConversationType.ConversationType_CHATROOM, RCloudChatManager.worldChatRoom, content, MakeMsgExtra (true));
		}
	}
    /// <summary>
    /// 发送团队聊天消息
    /// </summary>
    /// <param name="teamId"> 群聊id</param>
    /// <param name="content"> 消息内容</param>
    public void SendTeamMessage(string teamId, string content){
		if (!string.IsNullOrEmpty (content)) {
            RongCloudBinding.SendTextMessage (ConversationType.ConversationType_GROUP, teamId, content, MakeMsgExtra ());
		}
	}
    /// <summary>
    /// 发送队内挑战消息
    /// </summary>
    /// <param name="teamId"> 群聊id</param>
    /// <param name="serverId"> 区服id</param>
    /// <param name="roomName"> 房间名称</param>
    /// <param name="gameVersion"> 游戏版本号</param>
    /// <param name="currentPlane"> 挑战地图</param>
    /// <param name="gameMode"> 游戏模式</param>
    /// <param name="battleMsg"> 挑战消息</param>
    /// <param name="battleId"> 挑战id</param>
	public void SendTeamVersusMessage(string teamId, string serverId, string roomName, string gameVersion, string currentPlane, GameModes gameMode, string battleMsg, string battleId){
        // The payload repeats the sender's identity fields, adds the team title as its integer
        // value, and includes the room and battle details. It goes out as a command notification
        // named by TEAM_CMD.BATTLE.
        Dictionary<string, string> cmdntfData = new Dictionary<string, string>() {
			{"id", UserProfile.inst.id.ToString()},
			{"avatar", UserProfile.inst.UserAvatar},
			{"name", UserProfile.inst.UserAlias},
			{"tag", "#" + UserProfile.inst.PlayerTag},
			{"title", ((int)Singleton<TeamManager>.inst.TeamTitle).ToString()},//titleid
			{"currentPlane", currentPlane},
			{"serverId", serverId},
			{"roomName", roomName},
			{"gameVersion", gameVersion},
			{"gameMode", gameMode.ToString()},
			{"battleMsg", battleMsg},
            {"battleId", battleId}
		};  
        RongCloudBinding.SendCmdNtfMessage(ConversationType.ConversationType_GROUP, teamId, TEAM_CMD.BATTLE.ToString(), MiniJSON.Json.Serialize(cmdntfData));
	}
    /// <summary>
    /// 发送队伍操作消息
    /// </summary>
    /// <param name="teamId"> 群聊id</param>
    /// <param name="action"></param>
    /// <param name="param"></param>
	public void SendTeamOpMessage(string teamId, string action, string param){
		// Op messages carry the same extra as team text, without the server region.
		RongCloudBinding.SendOpMessage (ConversationType.ConversationType_GROUP, teamId, action, param, MakeMsgExtra ());
	}

	//build operation msg to team or user
	public void SendOperationMesssageToGroup(string teamId, string operatorUserId, string operation, string data, string message, string extra){
		RongCloudBinding.SendOperationMessage (ConversationType.ConversationType_GROUP, teamId, operatorUserId, operation, data, message, extra);
	}
	
	public void SendOperationMesssageToUser(string userId, string operatorUserId, string operation, string data, string message, string extra){
		RongCloudBinding.SendOperationMessage (ConversationType.ConversationType_PRIVATE, userId, operatorUserId, operation, data, message, extra);
	}
	//build cmdntf to team or user
	public void SendCmdMessageToGroup(string teamId, TEAM_CMD name, string data){
		RongCloudBinding.SendCmdNtfMessage (ConversationType.ConversationType_GROUP, teamId, name.ToString (), data);
	}

    public void SendCancelBattleMessageToGroup(string teamId, string battleId){
		// The battle id alone is the command data, matching the "battleId" sent by
		// SendTeamVersusMessage.
		RongCloudBinding.SendCmdNtfMessage(ConversationType.ConversationType_GROUP, teamId, TEAM_CMD.DELETE_MSG.ToString(), battleId);
	}

	public void SendCmdMessageToUser(string userId, TEAM_CMD name, string data){
		RongCloudBinding.SendCmdNtfMessage (ConversationType.ConversationType_PRIVATE, userId, name.ToString (), data);
	}
	#endregion
	/// <summary>
	/// True only while the binding reports a connected state.
	/// </summary>
	public bool ChatEnable{
		get{
			return connectState == ConnectionStatus.ConnectionStatus_Connected;
		}
	}
    /// <summary>
    /// 游戏退出时清除聊天室事件及关闭聊天服务器
    /// </summary>
    private void OnApplicationQuit(){
		// Leaves the room before disconnecting, and both steps clear the handler's stored
		// messages.
		LeaveChatRoom ();
		Disconnect ();
	}

	public override void Release () {
		// Removes every handler added in Awake, since the static events would otherwise keep
		// calling into this instance.
		RongCloudManager.onConnectSuccessEvent -= onConnectSuccessEvent;
		RongCloudManager.onTokenIncorrectEvent -= onTokenIncorrectEvent;
		RongCloudManager.onConnectFailedEvent -= onConnectFailedEvent;
		RongCloudManager.onConnectionStatusChangedEvent -= onConnectionStatusChangedEvent;
		RongCloudManager.onReceivedEvent -= onReceivedEvent;
		RongCloudManager.onSendMessageSuccessEvent -= onSendMessageSuccessEvent;
		RongCloudManager.onSendMessageResultEvent -= onSendMessageResultEvent;
		RongCloudManager.onSendMessageFailedEvent -= onSendMessageFailedEvent;
		RongCloudManager.onGetHistoryMessagesSuccessEvent -= onGetHistoryMessagesSuccessEvent;
	}
}
