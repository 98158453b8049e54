/*
 * Creates the AppBridge object first, then runs the frame loop over console input and output.
 */
using System;
using UnityEngine;

// Unity 的工作：创建最先运行的物体，然后运行帧循环（读取键入的命令，打印屏幕）
public static class Program
{
    public static void Main()
    {
        new GameObject("AppBridge").AddComponent<AppBridge>();
        FrameLoop.Run(Console.In, Console.Out);
    }
}
