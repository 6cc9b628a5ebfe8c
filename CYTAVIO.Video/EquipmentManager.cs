/*
 * Lists DirectShow capture devices of a chosen category as Equipment entries, and the same routine
 * serves both video and audio inputs.
 */
using System;
using System.Collections.Generic;
using DirectShowLib;

namespace CYTAVIO.Video
{
    /// <summary>
    /// 视频设备管理
    /// </summary>
    public sealed class EquipmentManager
    {
        /// <summary>
        /// 得到视频设备列表
        /// </summary>
        /// <returns>视频设备列表</returns>
        public static List<Equipment> GetVideoInputDevice()
        {
            return EquipmentManager.GetDeviceCollection(FilterCategory.VideoInputDevice);
        }

        ///<summary>
        /// 获得设备集合
        /// </summary>
        /// <param name="DeviceType">设备种类</param>
        private static List<Equipment> GetDeviceCollection(Guid DeviceType)
        {
            List<Equipment> eqmArrayList = new List<Equipment>();
            DsDevice[] capDevices = DsDevice.GetDevicesOfCat(DeviceType);
            for (int i = 0; i < capDevices.Length; i++)
            {
                DsDevice dev = capDevices[i];
                // Two screen-capture filters are skipped by name, but i still counts them. Index
                // therefore keeps each device's position in the full enumeration: for devices A,
                // skipped, B, the indexes are 0 and 2. That is the position Capture.ShowCapture
                // uses to look a device up.
                if (dev.Name.Trim() != "Bytescout Screen Capturing Filter" && dev.Name.Trim() != "UScreenCapture")//解决录屏功能不让存在2个问题
                {
                    eqmArrayList.Add(new Equipment()
                        {
                            Index = i,
                            Name = dev.Name
                        });
                }
            }
            return eqmArrayList;
        }

        ///<summary>
        /// 获得音频设备集合
        /// </summary>
        /// <param name="DeviceType">设备种类</param>
        public static List<Equipment> GetAudioInputDevice()
        {
            return GetDeviceCollection(DirectShowLib.FilterCategory.AudioInputDevice);
        }
    }
}
