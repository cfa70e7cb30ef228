/*
 * Two IDisposable timing helpers meant for using blocks. Benchmark.Block ignores its name and
 * returns a shared instance whose Dispose does nothing. Bench.Begin resets a static stopwatch and
 * name and returns one shared instance, and Dispose logs the elapsed time, so overlapping Bench
 * blocks overwrite each other.
 */
using UnityEngine;
using System;
using System.Diagnostics;

public class Benchmark : IDisposable
{
    public static Benchmark Instance = new Benchmark();
    public static IDisposable Block(string SampleName) {
        return Instance;
    }
    public void Dispose() 
    { 

    }
}

public class Bench: IDisposable
{
    public static Bench bench = new Bench();
    public static Stopwatch stopwatch = new Stopwatch();
    public static string name;

    public static Bench Begin(string _name) 
    {
        name = _name;
        stopwatch.Reset();
        stopwatch.Start();

        return bench;
    }

    public void Dispose()
    {
        stopwatch.Stop();

        TimeSpan ts = stopwatch.Elapsed;
        // Minutes and Seconds are components while TotalMilliseconds covers the whole span; 1.5 s
        // logs "Min: 0 Sec: 1 Ms: 1500".
        string TimeResult = "Min: " + ts.Minutes + " Sec: " + ts.Seconds + " Ms: " + ts.TotalMilliseconds;
        UnityEngine.Debug.Log("BENCH: '"+name+"' " + TimeResult);
    }
}
