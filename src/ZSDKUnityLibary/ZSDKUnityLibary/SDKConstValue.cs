/// <summary>
/// Status codes are strings; replies are matched by comparing rs.ToString() against them.
/// </summary>
public class SDKConstValue
{
    /// <summary>
    /// 返回值key
    /// </summary>
    public static string z_rs = "rs";

    /// <summary>
    /// 操作成功
    /// </summary>
    public static string z_succ = "20001";

    /// <summary>
    /// ZKUnityLibary reports a missing or undecodable reply as the number -3 in rs, which equals
    /// this only after ToString.
    /// </summary>
    public static string z_network_error = "-3";

    /// <summary>
    /// sdk的版本错误
    /// </summary>
    public static string z_sdk_version_error = "-99997";

    /// <summary>
    /// 该游客绑定手机账户时,为该游客挑选一个可用的普通游客账号id,实际情况不可能失败.
    /// </summary>
    public static string z_conferred_login = "-99999";

    /// <summary>
    /// 如果手机获取过验证码,该账户没有进行注册.然后过长时间也没有进行注册.那么该账户被列入黑名单.不能进行注册
    /// </summary>
    public static string z_register_over_count = "-99998";




    public static string z_mobile_use_error = "-40001";

    /// <summary>
    /// 更新查询到该手机的消息状态表,已经过去,已经不在短信限制之列
    /// </summary>
    public static string z_message_close = "-40002";

    public static string z_error_vaildnum = "-40003";

    /// <summary>
    /// 再下一次可以有获取时间.
    /// </summary>
    public static string z_vaildnum_over_time = "-40004";

    /// <summary>
    /// 手机号修改密码失败
    /// </summary>
    public static string z_update_pwd_faild = "-40005";

    public static string z_register_faild = "-40006";

    public static string z_login_info_faild = "-40007";

    /// <summary>
    /// 该账户没有注册
    /// </summary>
    public static string z_login_with_no_persion = "-40008";

    public static string z_login_with_error_pwd = "-40009";

    /// <summary>
    /// 该账号已经被其他手机号绑定
    /// </summary>
    public static string z_bind_by_other = "-40010";

    public static string z_bind_faild = "-40011";

    /// <summary>
    /// 创建普通游客失败
    /// </summary>
    public static string z_visitor_create_faild = "-40012";

    public static string z_visitor_login_faild = "-40013";

    /// <summary>
    /// 该账号已经被其他玩家(用户绑定了手机号,导致游客账号id被替换)
    /// </summary>
    public static string z_visitor_bind_by_other = "-40014";


    public static string z_get_new_token_error = "-40015";

    public static string z_send_valid_just_go = "-40016";

    public static string z_create_vaildnum_faild = "-40017";
    public static string z_number_prohibit_use="-40020";

}
