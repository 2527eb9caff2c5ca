/// <summary>
/// Holds a four-part dotted version number, parsed from text and compared only by major and minor
/// or by revision.
/// </summary>
public class VersionNum
{
    public int major = 0;
    public int minor = 0;
    public int revision = 0;
    public int build = 0;

    public VersionNum()
    {
    }

    public VersionNum(string str)
    {
        Parse(str);
    }

    public override string ToString()
    {
        return string.Format("{0}.{1}.{2}.{3}", major,minor,revision,build);
    }

    public void Parse(string str)
    {
        if(str != null)
        {
            // Parts map in order to major, minor, revision and build; parts beyond four are
            // ignored and missing ones keep their values.
            string[] vars = str.Split('.');
            if(vars.Length > 0)
            {
                // A part that fails to parse is set to 0: "1.x.3" gives major 1, minor 0, revision
                // 3, with build kept.
                int.TryParse(vars[0], out major);
                if (vars.Length > 1)
                {
                    int.TryParse(vars[1], out minor);
                    if (vars.Length > 2)
                    {
                        int.TryParse(vars[2], out revision);
                        if (vars.Length > 3)
                        {
                            int.TryParse(vars[3], out build);
                        }
                    }
                }
            }
        }
    }

    public  bool IsMajorMinorEqual(VersionNum other)
    {
        return major == other.major && minor == other.minor;
    }

    public  bool IsMajorMinorLess(VersionNum other)
    {
        // Example: 1.9 is less than 2.0.
        return major < other.major || (major == other.major && minor < other.minor);
    }

    public  bool IsRevisionLess(VersionNum other)
    {
        return revision < other.revision;
    }
}
