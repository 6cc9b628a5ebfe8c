namespace CYTAVIO.Video
{
	/// <summary>
	/// 设备信息
	/// </summary>
	public class Equipment
	{
		/// <summary>
		/// 设备在 DirectShow 枚举中的序号
		/// </summary>
		public int Index { get; set; }

		/// <summary>
		/// 设备名称
		/// </summary>
		public string Name { get; set; }
	}
}
