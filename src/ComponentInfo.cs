using System;
using System.Reflection;

namespace Cyvalix.WmsWeigh
{
  /// <summary>
  /// These version strings are constants that are edited by hand. FullVersion is the only value
  /// read from the assembly at run time.
  /// </summary>
  public static class ComponentInfo
  {
    /// <summary>
    /// 当前程序集的内部版本号 Only for reference!!!
    /// </summary>
    public const string Assembly = "1.0.0.0"; // 根据发布版本手动修改上述版本号

    /// <summary>
    /// 程序文件的内部版本号 Only for reference!!!
    /// </summary>
    public const string File = "1.0.0.0"; // 根据发布版本手动修改上述版本号

    /// <summary>
    /// 产品名称
    /// </summary>
    public const string ProductName = "聚星WMS-过秤终端";

    /// <summary>
    /// 版权声明
    /// </summary>
    public const string Copyright = "Copyright © SAMPLECO 2010-2020";

    /// <summary>
    /// 公司名称
    /// </summary>
    public const string Company = "示例科技有限公司";

    /// <summary>
    /// 语言区域设置
    /// </summary>
    public const string Culture = "";

    /// <summary>
    /// 当前程序集的完整版本号，格式：1.0.0.0
    /// </summary>
    public static string CurrentFullVersion
    {
        // Returns the hand-set constant, not the assembly's real version.
        get { return Assembly; }
    }

    /// <summary>
    /// 当前程序集的完整版本号，格式：1.0
    /// </summary>
    public static string CurrentVersion
    {
        get { return Assembly.Substring(0, 3); }
    }

    // 缓存
    private static readonly Version          s_version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

    /// <summary>
    /// Read once from the executing assembly when the class is first used.
    /// </summary>
    public static Version FullVersion
    {
      get { return s_version; }
    }
  }
}
