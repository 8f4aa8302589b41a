using Mono.Options;

namespace LORMETOLwdpUtility
{
    /// <summary>
    /// The utility's option set: option names are matched case-insensitively, so "-R" and
    /// "--Repository=" work as "-r" and "--repository=". Values keep their case.
    /// </summary>
    class DemoOptionSet : OptionSet
    {
        protected override bool Parse(string argument, OptionContext c)
        {
            string flag, name, separator, value;
            if (c.Option == null && GetOptionParts(argument, out flag, out name, out separator, out value))
            {
                argument = flag + name.ToLowerInvariant() + (value != null ? separator + value : "");
            }
            return base.Parse(argument, c);
        }
    }
}
