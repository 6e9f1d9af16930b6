/*
 * Empty data context that PageAllStore takes from MainPageMgr in Awake.
 */
using EZData;

public class PageAllStoreContext : Context
{
}
