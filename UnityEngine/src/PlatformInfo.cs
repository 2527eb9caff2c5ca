//===============
//平台地址信息
//===============

using UnityEngine;
using System.Collections.Generic;
using loading;

public class PlatformInfo
{
	public string name; //平台名
	public string res_url; //资源下载地址
	public string res_ip;
	public string servlist_url; //服务器列表下载地址
	public string servlist_ip;
    /// <summary>
    /// Worked out again on each read and not stored. It keeps only the scheme and host of
    /// servlist_url, dropping any port, path and query. System.Uri throws if the URL is null or not
    /// absolute.
    /// </summary>
    public string servurlHost
    {
        get
        {
            System.Uri u = new System.Uri(servlist_url);
            return u.Scheme+"://"+u.Host;   
        }

    }
	public string account_login_url; //账号登录地址
	public string report_url; //上报地址
	public string active_url; //活动地址
	public string get_actcode_url; //验证名地址
	public string homepage;//平台首页

	//http配置文件，服务器将一些配置通过http的方式发送给客户端
	public string config_str;
	public int hide_error;

    public int is_shenhe;

	public Dictionary<string, string> config;
	public float config_time;
}
