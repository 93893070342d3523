// One cached file: its deserialized body.
public class DCFileData
{
    public object FileBody { get; set; }
}
