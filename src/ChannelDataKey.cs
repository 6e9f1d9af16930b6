/// <summary>
/// Field keys for a channel record: package, app and channel names and ids, plus a callback URL.
/// </summary>
public enum ChannelDataKey
{
    id,
    packageId,
    appName,
    packageName,
    channelId,
    channelName,
    aid,
    callbackUrl,
}
