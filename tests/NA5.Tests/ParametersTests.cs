using System.Xml;
using SYSALIN;
using SYSALIN.NA5.UI;
using Xunit;

namespace NA5.Tests
{
    [Collection("server")]
    public class ParametersTests
    {
        [Fact]
        public void APickedParameterIsFetchedWithCredentialsAndItsPluginTreeFollowsTheFamilies()
        {
            var parameters = new ParametersVM();
            parameters.Init();
            XmlNode parameter = parameters.ParametersNode.SelectSingleNode("parameter[name='Default Scan']");
            parameters.SelectedParameterNode = parameter;
            XmlNode policy = parameter.SelectSingleNode("policies/policy[type='nessus']/data/NessusClientData_v2");
            Assert.NotNull(policy.SelectSingleNode("Policy/credentials/add"));

            var editor = new NessusPolicyVM(policy);
            XmlNode families = editor.PluginFamiliesNode;
            XmlNode detection = families.SelectSingleNode("family[name='Service detection']");
            detection.SetText("is_expanded", "yes");
            Assert.Equal(2, detection.SelectNodes("pluginList/plugin").Count);

            // Unticking one plugin of the family, as the tree's check box does.
            detection.SelectSingleNode("pluginList/plugin[pluginid='10267']").SetText("status", "disabled");

            Assert.Equal("mixed", detection.GetText("status"));
            Assert.Equal("mixed", policy.GetText("Policy/FamilySelection/FamilyItem[FamilyName='Service detection']/Status"));
            Assert.Equal("disabled", policy.GetText("Policy/IndividualPluginSelection/PluginItem[PluginId='10267']/Status"));
        }

        [Fact]
        public void ThePolicyTransformNamesPreferencesAndMapsEditsBackById()
        {
            const string parameter = "<parameter><_id>p1</_id><name>Default</name><policy><data><NessusClientData_v2><Policy><Preferences>"
                + "<ServerPreferences><preference><name>max_hosts</name><value>5</value></preference></ServerPreferences>"
                + "<PluginsPreferences><item><pluginName>Ping</pluginName><preferenceName>TCP ping</preferenceName><preferenceType>radio</preferenceType>"
                + "<preferenceValues>yes;no</preferenceValues></item></PluginsPreferences></Preferences></Policy></NessusClientData_v2></data></policy></parameter>";
            var original = new XmlDocument();
            original.LoadXml(parameter);
            var edited = NessusPolicyTransformer.Transform((XmlDocument)original.Clone());

            Assert.Equal("Max Hosts", edited.SelectSingleNode("//ServerPreferences/preference/name").InnerText);
            XmlNode group = edited.SelectSingleNode("//PluginsPreferences/group[@name='Ping']/item");
            Assert.Equal(2, group.SelectNodes("preferenceValues/value").Count);

            // Edits map back by the ids the transform gave the values.
            original.SelectSingleNode("//PluginsPreferences").RemoveAll();
            var source = NessusPolicyTransformer.Transform((XmlDocument)original.Clone());
            source.SelectSingleNode("//ServerPreferences/preference/value").InnerText = "10";
            source.SelectSingleNode("parameter/name").InnerText = "Renamed";
            var target = NessusPolicyTransformer.Transform((XmlDocument)original.Clone());
            NessusPolicyTransformer.ReflectChanges(source, target);
            Assert.Equal("10", target.SelectSingleNode("//ServerPreferences/preference/value").InnerText);
            Assert.Equal("Renamed", target.SelectSingleNode("parameter/name").InnerText);
        }

        [Fact]
        public void EditsOfPluginPreferencesMapBackById()
        {
            const string parameter = "<parameter><policy><data><NessusClientData_v2><Policy><Preferences><ServerPreferences/>"
                + "<PluginsPreferences><item><pluginName>Ping</pluginName><preferenceName>TCP ping</preferenceName><preferenceType>radio</preferenceType>"
                + "<preferenceValues>yes;no</preferenceValues></item></PluginsPreferences></Preferences></Policy></NessusClientData_v2></data></policy></parameter>";
            var original = new XmlDocument();
            original.LoadXml(parameter);
            var source = NessusPolicyTransformer.Transform((XmlDocument)original.Clone());
            source.SelectSingleNode("//PluginsPreferences/group/item/value").InnerText = "no";
            var target = NessusPolicyTransformer.Transform((XmlDocument)original.Clone());

            NessusPolicyTransformer.ReflectChanges(source, target);
            Assert.Equal("no", target.SelectSingleNode("//PluginsPreferences/group/item/value").InnerText);
        }
    }
}
