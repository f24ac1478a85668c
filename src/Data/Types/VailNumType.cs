// 手机验证码的用途
public enum VailNumType
{
    REGISTER,           // 注册
    CHANGEPASS,         // 修改密码
    ACCOUNTBINDING,     // 绑定手机
}
