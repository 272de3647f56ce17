using System;
using UnityEngine;

#if UNITY_IPHONE
/*
 * IOSSDK4399Conector类
 * IOS SDK接口
 */
public class IOSSDK4399Conector
{
	#region 接口

	/*初始化SDK
	 * 目前初始化SDK无需传递任何参数
	 */
	public static void Init ()
	{
	}

	/*发送消息接受者。只有设置了接收者，SDK发送的消息才会能传递给游戏
	 * 1.IOSMessageReceive.UnityMsgReceiverName()
	 */
	public static void SetUnityMsgReceiver (string msgReceiver)
	{

	}

	/*登录 */
	public static void Login ()
	{
	}

	/*选服日志追踪
	 * serverId 为服务器Id
	 */
	public static void SelectServerLog (string serverId)
	{
	}

	/*角色每一级的升级日志追踪
	 * level 为玩家当前等级
	 */
	public static void RoleLevelupLog (string level)
	{
	}

	/*创角日志追踪
	 * roleName 角色名称
	 * serverId 服务器Id
	 */
	public static void CreateRoleLog (string roleName, string serverId)
	{
	}

	/* 登录后日志追踪
	 * roleId 角色ID
	 * roleName 角色名称
	 * serverName 服务器名称
	 * roleLevel 角色等级
	 */
	public static void AfterLoginLog (string roleId, string roleName, string serverName, string roleLevel)
	{
	}

	/* 第三方平台分享参数
	 * roleId 角色ID
	 * roleName 角色名称
	 * serverName 服务器名称
	 * roleLevel 角色等级
	 * shareType 分享类型
	 * shareScene 分享场景
	 */
	public static void GetShareData (string roleId, string roleName, string serverName, string roleLevel, string shareType, string shareScene)
	{
	}

	/*初始化第三方平台分享参数
	 * roleId 角色ID
	 * roleName 角色名称
	 * serverName 服务器名称
	 * roleLevel 角色等级
	 */
	public static void InitShareData (string roleId, string roleName, string serverName, string roleLevel)
	{
	}

	/*结算生成图片并将图片上传服务器
	 * roleID 角色ID
	 * action 动作
	 * rank 排行
	 * length 长度
	 * kill 击杀数
	 * headUrl 头像路径
	 * photoPath 图片路径
	 * rank_text 排名图片
	 * new_score 最新分数
	 * shareType 分享类型
	 * shareScene  分享场景
	 *
	 */
	public static void GetSharePhotoWithAction (string roleID, string action, string rank, string length, string kill, string headUrl, string photoPath, string rank_text, string new_score, string shareType, string shareScene, string isKillNewScore, string isLengthNewScore)
	{
	}

	/* 链接分享
	 * title 标题
	 * desc 描述
	 * url 链接地址
	 * iconName 图片名称
	 * shareText 分享文字
	 */
	public static void ShareLinkToWecha (string title, string desc, string url, string iconName, string shareText)
	{
		string[] names = iconName.Split('/');
	}

	/* 评分
	 */
	public static void ShowScorePanel (string projectName, string itunesUrl, string feedBackUrl)
	{

	}

	/* 拍照
	 * name 保存的图片名称
	 * path 保存的图片路径
	 */
	public static void TakePhoto (string name, string path)
	{

	}

	/* 打开相册
	 * name 保存的图片名称
	 * path 保存的图片路径
	 */
	public static void LocalPhoto (string name, string path)
	{

	}

	/* 开始说话
	 * path 语音保存路径
	 */
	public static void StartTalk (string path)
	{
	}

	/* 结束说话
	 */
	public static void StopTalk ()
	{
	}

	/* 播放语音
	 * path 语音播放路径
	 */
	public static void PlayTalk (string path)
	{
	}

	/* 初始化语音服务
	 *  serverID 服务器ID
	 *  userID 用户ID
	 */
	public static void InitVoice (string serverID, string userID)
	{
	}

	/* 上传语音
	 *  path 文件的本地路径
	 *  vcode 语音标志，用于下载语音
	 */
	public static void UploadVoice (string path, string vcode)
	{
	}

	/* 下载语音
	 *  vcode 语音标志，用于下载语音
	 *  downloadPath 文件的本地路径
	 */
	public static void DownloadVoice (string vcode, string downloadPath, string downloadName)
	{
	}

	/* PCM转MP3
	 * pcmPath PCM音频文件路径
	 */
	public static void ConvertPcmToMp3 (string pcmPath)
	{
	}

	/* 获取网络连接状态
	 *  返回判断结果
	 */
	public static NetworkReachability InternetReachability ()
	{
		return Application.internetReachability;
	}

	/* 获取手机平台网络类型
	 */
	public static void GetPhoneType ()
	{
	}

	/* 获取手机平台联网方式 2G 3G 4G WIFI
	 */
	public static void GetNetWorkType ()
	{
	}

	/* 获取手机平台用户经纬度
	 */
	public static void GetUserLocation ()
	{
	}

	/* 拷贝到剪切板*/
	public static void CopyToClipBoard (string text)
	{
	}

	/* 退出游戏*/
	public static void ExitGame ()
	{
		
	}

	/* 打开AppStore评分界面*/
	public static void OpenAppstore (string url)
	{
		
	}

	/* 打开账号设置*/
	public static void OpenAccountSet ()
	{
	}

	/* 重置账号设置*/
	public static void ResetAccountSet ()
	{
	}

	/* 打开网页*/
	public static void OpenWebView ()
	{
	}

	/* 打开客服*/
	public static void OpenService ()
	{
	}

	/* 支付
	 * productStr 商品信息
	 * serverId 服务器Id
	 * payInfo 支付信息
	 */
	public static void SDKPay (string productStr, string serverId, string payInfo)
	{
	}

	/* 是否绑定手机*/
	public static void IsBindPhone ()
	{
	}

	#endregion
}
#endif
