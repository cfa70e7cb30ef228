using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Writes and reads whole objects on the stream opened with NewWriteStream / NewReadStream.
/// Streams nest: each New*Stream call makes its stream the current one until it is disposed.
/// Writer writes raw values (such as a header) to the current write stream; the object graph
/// itself goes through BinaryFormatter.
/// </summary>
public static class TinySerializer
{
    private static Stack<Stream> writeStreams = new Stack<Stream>();
    private static Stack<Stream> readStreams = new Stack<Stream>();
    private static Stack<BinaryWriter> writers = new Stack<BinaryWriter>();

    /// <summary>
    /// Writer on the current write stream; only valid inside a NewWriteStream block.
    /// </summary>
    public static BinaryWriter Writer
    {
        get { return writers.Peek(); }
    }

    public static IDisposable NewWriteStream(Stream stream)
    {
        writeStreams.Push(stream);
        // leaveOpen: the caller owns the stream and reads it back after the block.
        writers.Push(new BinaryWriter(stream, System.Text.Encoding.UTF8, true));
        return new StreamScope(() =>
        {
            BinaryWriter writer = writers.Pop();
            writer.Flush();
            writer.Dispose();
            writeStreams.Pop();
        });
    }

    public static IDisposable NewReadStream(Stream stream)
    {
        readStreams.Push(stream);
        return new StreamScope(() => readStreams.Pop());
    }

    /// <summary>
    /// Appends the object to the current write stream, after anything already written by Writer.
    /// </summary>
    public static TS_Result Serialize<T>(T value)
    {
        try
        {
            Writer.Flush();
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(writeStreams.Peek(), value);
            return new TS_Result(true, string.Empty);
        }
        catch (Exception e)
        {
            return new TS_Result(false, "Serialize failed: " + e.Message);
        }
    }

    /// <summary>
    /// Reads one object of type T from the current read stream. On failure Value keeps what it had
    /// and the result carries the reason.
    /// </summary>
    public static TS_Result Deserialize<T>(ref T Value)
    {
        try
        {
            BinaryFormatter bf = new BinaryFormatter();
            object read = bf.Deserialize(readStreams.Peek());
            if (!(read is T))
            {
                return new TS_Result(false, "Deserialize failed: expected " + typeof(T).Name + ", got " + (read == null ? "null" : read.GetType().Name));
            }
            Value = (T)read;
            return new TS_Result(true, string.Empty);
        }
        catch (Exception e)
        {
            return new TS_Result(false, "Deserialize failed: " + e.Message);
        }
    }

    private class StreamScope : IDisposable
    {
        private Action onDispose;

        public StreamScope(Action _onDispose)
        {
            onDispose = _onDispose;
        }

        public void Dispose()
        {
            // Disposing twice closes the scope only once.
            if (onDispose != null)
            {
                onDispose();
                onDispose = null;
            }
        }
    }
}
