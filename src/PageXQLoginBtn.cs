/*
 * A login-button page binds a context whose sysLoginOn starts login through the manager's NLogin.
 * The page removes its own GameObject when the DestroyXQLoginBtn message is broadcast.
 */
using System;
using UnityEngine;
public class XQLoginBtnContext : EZData.Context
{
    public XQLoginBtnContext()
    {
    }
    /// <summary>
    /// 手动调起登录接口
    /// </summary>
    public void sysLoginOn()
    {
        MonoSingleton<Vellatro.VellatroManager>.instance.NLogin();
    }
}
public class PageXQLoginBtn : MonoBehaviour
{
    public NguiRootContext View;
    private XQLoginBtnContext context;

    private void Awake()
    {
        this.context = new XQLoginBtnContext();
        this.View.SetContext(this.context);
        // Paired with RemoveListener in OnDestroy, so no handler stays registered for a destroyed
        // object.
        Messenger.AddListener("DestroyXQLoginBtn", DestroyXQLoginBtn);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("DestroyXQLoginBtn", DestroyXQLoginBtn);
    }

    private void DestroyXQLoginBtn()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }

    private void Start()
    {

    }

    private void Update()
    {
    }
}
