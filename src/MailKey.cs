/// <summary>
/// id is 0 and sendTimeStamp is 13.
/// </summary>
public enum MailKey
{
    id,             //id
    sender,         //发送人
    senderName,     //发送人名字
    addressee,      //接收人
    addresseeName,  //接收人的名字
    title,          //标题
    content,        //内容
    annex,          //附件
    state,          //状态
    sendTime,       //消息发出时间
    validEndTime,   //结束时间
    readTime,       //阅读时间
    receiveTime,    //领取时间t
    sendTimeStamp,  // 发送时间戳 t
}
