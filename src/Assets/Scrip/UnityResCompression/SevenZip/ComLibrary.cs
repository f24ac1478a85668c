using System;

namespace SevenZip
{
  /// <summary>
  /// Both exceptions carry only a fixed message.
  /// </summary>
  class DataErrorException : ApplicationException
  {
    public DataErrorException() : base("Data Error") { }
  }

  class InvalidParamException : ApplicationException
  {
    public InvalidParamException() : base("Invalid Parameter") { }
  }
}
