/*
 * Carries the socket and the target byte array through an asynchronous receive as its state
 * object.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Text;
using MiniJSON;


public class StateObject
{
    public const int BUFFER_SIZE = 1024;
    public Socket workSocket = null;  
    public byte[] bytes = new byte[BUFFER_SIZE];
    public StringBuilder sb = new StringBuilder();
}
