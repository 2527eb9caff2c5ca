// SKELETON: declarations only, to be filled in.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public interface ISdkCallBack
{
    void GetSkuDetailSuc(string param);
    void OnDialogResult(string context, int btnIdx);
    void LoginSuccess(string a, string b, string c);
    void InheritLoginSuccess(string a, string b, string c);
    void FBLoginSuccess(string a, string b, string c);
    void GoogleLoginSuccess(string a, string b, string c);
    void getFacebookInfo(string param);
    void getsubmitGoogleCallback(string param);
    void AddFacebookFriendOk(string param);
    void LoginOut(string param);
    void getPromotionsBack(string a, string b, string c);
    void consumPromotionsOK(string a, string b, string c);
}

