// 注册界面（UIRegister._ReShowRegisterUI）的步骤
public enum UIRegisterTypeEnum
{
    REG_GET_VER_NUMBER,     // 获取验证码
    REG_INPUT_PASSWORD,     // 输入密码
    REG_AGREEMENT,          // 用户协议
}
