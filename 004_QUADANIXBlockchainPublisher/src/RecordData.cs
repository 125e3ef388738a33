namespace QUADANIX.BlockchainPublisher
{
    /// <summary>
    /// One record row as shown in the UI, tagged with its log type and the chain head hash
    /// accumulated up to it.
    /// </summary>
    public class RecordData
    {
        public System.DateTime LogTime { get; set; }  // Thời gian ghi
        public string TagName { get; set; }           // Tên tag
        public string TagAlias { get; set; }          // Tên giao diện
        public double Value { get; set; }             // Giá trị
        public string Status { get; set; }            // Trạng thái
        public string CID { get; set; }               // CID của record (giống LogID)
        public ulong LogId { get; set; }              // ID của record
        public string DataType { get; set; }          // "Data Log" hoặc "Alarm Log"
        public string ChainHeadHash { get; set; }     // Hash tích lũy đến record này
    }
}
