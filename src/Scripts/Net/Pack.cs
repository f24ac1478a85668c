using ProtoBuf;
using System.IO;

// all pack
public class Pack {
    public string name;
    public int RoomIdx;	//room id
    public int iMsgType; //message id

	public byte[] contentbuf;

    public Pack( int size ) {
        this.buffer = new byte[size];
    }

	public Pack () {}

    public byte[] buffer {
        get; private set;
    }

    public int curRecSize = 0;

	/// <summary>
	/// Parses contentbuf as protobuf type T; contentbuf must be set first, or MemoryStream throws.
	/// </summary>
	public T GetMessage<T>()
	{
        MemoryStream mss = new MemoryStream ( contentbuf );
		return Serializer.Deserialize<T> (mss);
	}
}
