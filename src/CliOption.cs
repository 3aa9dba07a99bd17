/*
 * Describes one command-line option: its short and long names, whether it is required, its value
 * type, an integer command option type and the plugin it belongs to, plus a help description built
 * from these.
 */
using System;

namespace AxUnit.Runner.Core
{
   public class CliOption
   {
      public string PluginName { set; get; }
      public string ShortName { set; get; }
      public string LongName { set; get; }
      public string Description { set; get; }
      public bool IsRequired { set; get; }
      public Type OptionType { set; get; }
      public bool ShowInHelpText { set; get; }
      public AcceptsType AcceptanceType { set; get; }
      public int CommandOptionType { set; get; }

      /// <summary>
      /// Both public constructors chain here, so every option starts shown in help text with
      /// acceptance type NoCheck until the setters change it.
      /// </summary>
      private CliOption()
      {
         ShowInHelpText = true;
         AcceptanceType = AcceptsType.NoCheck;
      }

      public CliOption(string pluginName, string shortName, string longName, bool isRequired, string description, Type optionType, int commandOptionType)
         : this()
      {
         PluginName = pluginName;
         ShortName = shortName;
         LongName = longName;
         IsRequired = isRequired;
         OptionType = optionType;
         Description = description;
         CommandOptionType = commandOptionType;
      }

      /// <summary>
      /// Builds an option not tied to a plugin; PluginName becomes an empty string.
      /// </summary>
      public CliOption(string shortName, string longName, bool isRequired, string description, Type optionType, int commandOptionType)
         : this()
      {
         PluginName = string.Empty;
         ShortName = shortName;
         LongName = longName;
         IsRequired = isRequired;
         OptionType = optionType;
         Description = description;
         CommandOptionType = commandOptionType;
      }

      /// <summary>
      /// For plugin "X", not required, description "d", this yields "If X is used, this parameter
      /// is [optional]: d".
      /// </summary>
      public string GetDescription()
      {
         var optionality = "mandatory";
         if (!IsRequired) optionality = "optional";
         return $"If {PluginName} is used, this parameter is [{optionality}]: {Description}";
      }
   }
}
