/*
 * Builds the text of new source and XML files by reading a template embedded in the assembly and
 * replacing its placeholder tokens with module, project and item names. Each public method fixes
 * the template resource and runs every supplied value through FirstToUpper, falling back to the
 * matching placeholder. It then chains ordinal String.Replace calls over the template text. The
 * class holds no state: every member is static or constant. The dialog view models call it
 * directly and write the returned string to disk themselves.
 */
using System;
using System.Linq;
using System.Reflection;
using System.IO;

namespace ContentExplorer.Helpers
{
	public class TemplateFileHelper
	{
		/// <summary>
		/// The tokens are case-sensitive and none is a substring of another. For example, _Module_
		/// does not occur inside _ModuleProject_, because P follows Module there. This means the
		/// order of the Replace calls cannot let one token consume part of another.
		/// </summary>
		private const string m_modulePlaceholder = "_Module_";
		private const string m_moduleProjectPlaceholder = "_ModuleProject_";
		private const string m_namePlaceholder = "_Name_";
		/// <summary>
		/// Lowercase twin of _Name_. Only the domain object and DB object fillers replace it.
		/// </summary>
		private const string m_lowerNamePlaceholder = "_name_";
		private const string m_interfacePlaceholder = "_Interface_";
		/// <summary>
		/// Only the request and request handler fillers replace this token. _Name_ is not a
		/// substring of it, because S follows _Name there.
		/// </summary>
		private const string m_nameSuffixPlaceholder = "_NameSuffix_";
		/// <summary>
		/// Only the calculated property filler replaces this token.
		/// </summary>
		private const string m_propertyPlaceholder = "_Property_";

		public static string GetFilledTemplate_Entity(string moduleName, string entityName)
		{
			// When FirstToUpper gives null, the placeholder is substituted for itself below, so
			// the token stays in the output unchanged.
			moduleName = moduleName.FirstToUpper() ?? m_modulePlaceholder;
			entityName = entityName.FirstToUpper() ?? m_namePlaceholder;
			// The entity template is XML and has only module and name slots.
			return GetTemplate("Template_Entity.xml").Replace(m_modulePlaceholder, moduleName).Replace(m_namePlaceholder, entityName);
		}

		public static string GetFilledTemplate_EntityExtension(string moduleName, string entityName)
		{
			moduleName = moduleName.FirstToUpper() ?? m_modulePlaceholder;
			entityName = entityName.FirstToUpper() ?? m_namePlaceholder;
			return GetTemplate("Template_EntityExtension.xml").Replace(m_modulePlaceholder, moduleName).Replace(m_namePlaceholder, entityName);
		}

		/// <summary>
		/// Fills four tokens. The entity name goes into _Name_ and the property name into
		/// _Property_.
		/// </summary>
		public static string GetFilledTemplate_CalculatedProperty(string moduleName, string moduleProjectName, string entityName, string propertyName)
		{
			moduleName = moduleName.FirstToUpper() ?? m_modulePlaceholder;
			moduleProjectName = moduleProjectName.FirstToUpper() ?? m_moduleProjectPlaceholder;
			entityName = entityName.FirstToUpper() ?? m_namePlaceholder;
			propertyName = propertyName.FirstToUpper() ?? m_propertyPlaceholder;
			return GetTemplate("Template_CalculatedProperty.cs")
				.Replace(m_modulePlaceholder, moduleName)
				.Replace(m_moduleProjectPlaceholder, moduleProjectName)
				.Replace(m_namePlaceholder, entityName)
				.Replace(m_propertyPlaceholder, propertyName);
		}

		/// <summary>
		/// Filters, order options and custom validators share the same three-token scheme and
		/// differ only in template file.
		/// </summary>
		public static string GetFilledTemplate_Filter(string moduleName, string moduleProjectName, string filterName)
		{
			moduleName = moduleName.FirstToUpper() ?? m_modulePlaceholder;
			moduleProjectName = moduleProjectName.FirstToUpper() ?? m_moduleProjectPlaceholder;
			filterName = filterName.FirstToUpper() ?? m_namePlaceholder;
			return GetTemplate("Template_Filter.cs")
				.Replace(m_modulePlaceholder, moduleName)
				.Replace(m_moduleProjectPlaceholder, moduleProjectName)
				.Replace(m_namePlaceholder, filterName);
		}

		public static string GetFilledTemplate_OrderOption(string moduleName, string moduleProjectName, string orderOptionName)
		{
			moduleName = moduleName.FirstToUpper() ?? m_modulePlaceholder;
			moduleProjectName = moduleProjectName.FirstToUpper() ?? m_moduleProjectPlaceholder;
			orderOptionName = orderOptionName.FirstToUpper() ?? m_namePlaceholder;
			return GetTemplate("Template_OrderOption.cs")
				.Replace(m_modulePlaceholder, moduleName)
				.Replace(m_moduleProjectPlaceholder, moduleProjectName)
				.Replace(m_namePlaceholder, orderOptionName);
		}

		public static string GetFilledTemplate_CustomValidator(string moduleName, string moduleProjectName, string customValidatorName)
		{
			moduleName = moduleName.FirstToUpper() ?? m_modulePlaceholder;
			moduleProjectName = moduleProjectName.FirstToUpper() ?? m_moduleProjectPlaceholder;
			customValidatorName = customValidatorName.FirstToUpper() ?? m_namePlaceholder;
			return GetTemplate("Template_CustomValidator.cs")
				.Replace(m_modulePlaceholder, moduleName)
				.Replace(m_moduleProjectPlaceholder, moduleProjectName)
				.Replace(m_namePlaceholder, customValidatorName);
		}

		/// <summary>
		/// The entity type, not a new item name, fills the _Name_ token of card views.
		/// </summary>
		public static string GetFilledTemplate_CardView(string moduleName, string entityType)
		{
			moduleName = moduleName.FirstToUpper() ?? m_modulePlaceholder;
			entityType = entityType.FirstToUpper() ?? m_namePlaceholder;
			return GetTemplate("Template_CardView.xml").Replace(m_modulePlaceholder, moduleName).Replace(m_namePlaceholder, entityType);
		}

		/// <summary>
		/// In view extensions, _Name_ receives the name of the parent view being extended.
		/// </summary>
		public static string GetFilledTemplate_CardViewExtension(string moduleName, string parentViewName)
		{
			moduleName = moduleName.FirstToUpper() ?? m_modulePlaceholder;
			parentViewName = parentViewName.FirstToUpper() ?? m_namePlaceholder;
			return GetTemplate("Template_CardViewExtension.xml").Replace(m_modulePlaceholder, moduleName).Replace(m_namePlaceholder, parentViewName);
		}

		/// <summary>
		/// Used by the register view dialog, which passes the entered name as entityType.
		/// </summary>
		public static string GetFilledTemplate_RegisterView(string moduleName, string entityType)
		{
			moduleName = moduleName.FirstToUpper() ?? m_modulePlaceholder;
			entityType = entityType.FirstToUpper() ?? m_namePlaceholder;
			return GetTemplate("Template_RegisterView.xml").Replace(m_modulePlaceholder, moduleName).Replace(m_namePlaceholder, entityType);
		}

		public static string GetFilledTemplate_RegisterViewExtension(string moduleName, string parentViewName)
		{
			moduleName = moduleName.FirstToUpper() ?? m_modulePlaceholder;
			parentViewName = parentViewName.FirstToUpper() ?? m_namePlaceholder;
			return GetTemplate("Template_RegisterViewExtension.xml").Replace(m_modulePlaceholder, moduleName).Replace(m_namePlaceholder, parentViewName);
		}

		/// <summary>
		/// Used by the card view model extension dialog for Client targets. Its server counterpart
		/// follows.
		/// </summary>
		public static string GetFilledTemplate_ClientDynamicCardViewModelExtension(string moduleName, string moduleProjectName, string name)
		{
			moduleName = moduleName.FirstToUpper() ?? m_modulePlaceholder;
			moduleProjectName = moduleProjectName.FirstToUpper() ?? m_moduleProjectPlaceholder;
			name = name.FirstToUpper() ?? m_namePlaceholder;
			return GetTemplate("Template_ClientDynamicCardViewModelExtension.cs")
				.Replace(m_modulePlaceholder, moduleName)
				.Replace(m_moduleProjectPlaceholder, moduleProjectName)
				.Replace(m_namePlaceholder, name);
		}

		public static string GetFilledTemplate_ServerCardViewModelBehaviorExtension(string moduleName, string moduleProjectName, string name)
		{
			moduleName = moduleName.FirstToUpper() ?? m_modulePlaceholder;
			moduleProjectName = moduleProjectName.FirstToUpper() ?? m_moduleProjectPlaceholder;
			name = name.FirstToUpper() ?? m_namePlaceholder;
			return GetTemplate("Template_ServerCardViewModelBehaviorExtension.cs")
				.Replace(m_modulePlaceholder, moduleName)
				.Replace(m_moduleProjectPlaceholder, moduleProjectName)
				.Replace(m_namePlaceholder, name);
		}

		/// <summary>
		/// The application service, background process, domain service, repository and task manager
		/// fillers below are identical apart from the template file they read.
		/// </summary>
		public static string GetFilledTemplate_ApplicationService(string moduleName, string moduleProjectName, string name)
		{
			moduleName = moduleName.FirstToUpper() ?? m_modulePlaceholder;
			moduleProjectName = moduleProjectName.FirstToUpper() ?? m_moduleProjectPlaceholder;
			name = name.FirstToUpper() ?? m_namePlaceholder;
			return GetTemplate("Template_ApplicationService.cs")
				.Replace(m_modulePlaceholder, moduleName)
				.Replace(m_moduleProjectPlaceholder, moduleProjectName)
				.Replace(m_namePlaceholder, name);
		}

		public static string GetFilledTemplate_BackgroundProcess(string moduleName, string moduleProjectName, string name)
		{
			moduleName = moduleName.FirstToUpper() ?? m_modulePlaceholder;
			moduleProjectName = moduleProjectName.FirstToUpper() ?? m_moduleProjectPlaceholder;
			name = name.FirstToUpper() ?? m_namePlaceholder;
			return GetTemplate("Template_BackgroundProcess.cs")
				.Replace(m_modulePlaceholder, moduleName)
				.Replace(m_moduleProjectPlaceholder, moduleProjectName)
				.Replace(m_namePlaceholder, name);
		}

		public static string GetFilledTemplate_Request(string moduleName, string moduleProjectName, string name, string nameSuffix, bool generateResponse)
		{
			moduleName = moduleName.FirstToUpper() ?? m_modulePlaceholder;
			moduleProjectName = moduleProjectName.FirstToUpper() ?? m_moduleProjectPlaceholder;
			name = name.FirstToUpper() ?? m_namePlaceholder;
			// The suffix, such as Command from the request dialog, is capitalised like the other
			// values and fills _NameSuffix_.
			nameSuffix = nameSuffix.FirstToUpper() ?? m_nameSuffixPlaceholder;
			// generateResponse picks Template_RequestWithResponse.cs over Template_Request.cs. The
			// same four tokens are replaced in either template.
			return GetTemplate(generateResponse ? "Template_RequestWithResponse.cs" : "Template_Request.cs")
				.Replace(m_modulePlaceholder, moduleName)
				.Replace(m_moduleProjectPlaceholder, moduleProjectName)
				.Replace(m_namePlaceholder, name)
				.Replace(m_nameSuffixPlaceholder, nameSuffix);
		}

		public static string GetFilledTemplate_RequestHandler(string moduleName, string moduleProjectName, string name, string nameSuffix, bool generateResponse)
		{
			moduleName = moduleName.FirstToUpper() ?? m_modulePlaceholder;
			moduleProjectName = moduleProjectName.FirstToUpper() ?? m_moduleProjectPlaceholder;
			name = name.FirstToUpper() ?? m_namePlaceholder;
			nameSuffix = nameSuffix.FirstToUpper() ?? m_nameSuffixPlaceholder;
			// Same selection for handlers: true reads Template_RequestHandlerWithResponse.cs.
			return GetTemplate(generateResponse ? "Template_RequestHandlerWithResponse.cs" : "Template_RequestHandler.cs")
				.Replace(m_modulePlaceholder, moduleName)
				.Replace(m_moduleProjectPlaceholder, moduleProjectName)
				.Replace(m_namePlaceholder, name)
				.Replace(m_nameSuffixPlaceholder, nameSuffix);
		}

		public static string GetFilledTemplate_DomainObject(string moduleName, string moduleProjectName, string name)
		{
			moduleName = moduleName.FirstToUpper() ?? m_modulePlaceholder;
			moduleProjectName = moduleProjectName.FirstToUpper() ?? m_moduleProjectPlaceholder;
			name = name.FirstToUpper() ?? m_namePlaceholder;
			// Lowercases the whole capitalised name, so OrderLine yields orderline rather than
			// orderLine. If the name fell back to _Name_, this gives _name_, and that token is
			// then replaced with itself.
			string lowerName = name.ToLower();
			return GetTemplate("Template_DomainObject.cs")
				.Replace(m_modulePlaceholder, moduleName)
				.Replace(m_moduleProjectPlaceholder, moduleProjectName)
				.Replace(m_namePlaceholder, name)
				.Replace(m_lowerNamePlaceholder, lowerName);
		}

		public static string GetFilledTemplate_DBObject(string moduleName, string moduleProjectName, string name)
		{
			moduleName = moduleName.FirstToUpper() ?? m_modulePlaceholder;
			moduleProjectName = moduleProjectName.FirstToUpper() ?? m_moduleProjectPlaceholder;
			name = name.FirstToUpper() ?? m_namePlaceholder;
			// Same lowercase handling as the domain object filler. The resulting copy fills the
			// _name_ token.
			string lowerName = name.ToLower();
			return GetTemplate("Template_DBObject.cs")
				.Replace(m_modulePlaceholder, moduleName)
				.Replace(m_moduleProjectPlaceholder, moduleProjectName)
				.Replace(m_namePlaceholder, name)
				.Replace(m_lowerNamePlaceholder, lowerName);
		}

		public static string GetFilledTemplate_DomainService(string moduleName, string moduleProjectName, string name)
		{
			moduleName = moduleName.FirstToUpper() ?? m_modulePlaceholder;
			moduleProjectName = moduleProjectName.FirstToUpper() ?? m_moduleProjectPlaceholder;
			name = name.FirstToUpper() ?? m_namePlaceholder;
			return GetTemplate("Template_DomainService.cs")
				.Replace(m_modulePlaceholder, moduleName)
				.Replace(m_moduleProjectPlaceholder, moduleProjectName)
				.Replace(m_namePlaceholder, name);
		}

		public static string GetFilledTemplate_Repository(string moduleName, string moduleProjectName, string name)
		{
			moduleName = moduleName.FirstToUpper() ?? m_modulePlaceholder;
			moduleProjectName = moduleProjectName.FirstToUpper() ?? m_moduleProjectPlaceholder;
			name = name.FirstToUpper() ?? m_namePlaceholder;
			return GetTemplate("Template_Repository.cs")
				.Replace(m_modulePlaceholder, moduleName)
				.Replace(m_moduleProjectPlaceholder, moduleProjectName)
				.Replace(m_namePlaceholder, name);
		}

		public static string GetFilledTemplate_TaskManager(string moduleName, string moduleProjectName, string name)
		{
			moduleName = moduleName.FirstToUpper() ?? m_modulePlaceholder;
			moduleProjectName = moduleProjectName.FirstToUpper() ?? m_moduleProjectPlaceholder;
			name = name.FirstToUpper() ?? m_namePlaceholder;
			return GetTemplate("Template_TaskManager.cs")
				.Replace(m_modulePlaceholder, moduleName)
				.Replace(m_moduleProjectPlaceholder, moduleProjectName)
				.Replace(m_namePlaceholder, name);
		}

		/// <summary>
		/// The tests dialog passes the module's MainModule here as moduleName.
		/// </summary>
		public static String GetFilledTemplate_Tests(string moduleName, string moduleProjectName, string name)
		{
			moduleName = moduleName.FirstToUpper() ?? m_modulePlaceholder;
			moduleProjectName = moduleProjectName.FirstToUpper() ?? m_moduleProjectPlaceholder;
			name = name.FirstToUpper() ?? m_namePlaceholder;
			return GetTemplate("Template_Tests.cs")
				.Replace(m_modulePlaceholder, moduleName)
				.Replace(m_moduleProjectPlaceholder, moduleProjectName)
				.Replace(m_namePlaceholder, name);
		}

		public static string GetFilledTemplate_DialogView(string moduleName, string name)
		{
			moduleName = moduleName.FirstToUpper() ?? m_modulePlaceholder;
			name = name.FirstToUpper() ?? m_namePlaceholder;
			// The dialog view template is XML and has only module and name slots.
			return GetTemplate("Template_DialogView.xml").Replace(m_modulePlaceholder, moduleName).Replace(m_namePlaceholder, name);
		}

		private static string GetTemplate(string templateName)
		{
			// Resources are looked up under this prefix, so Template_Entity.xml is read as
			// ContentExplorer.Templates.Template_Entity.xml.
			string templateLocation = "ContentExplorer.Templates";
			string fullTemplateName = string.Join(".", templateLocation, templateName);
			// GetManifestResourceStream returns null for an unknown resource name, and the
			// StreamReader constructor then throws ArgumentNullException. Both using blocks
			// dispose the reader and the stream once the text is read.
			using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(fullTemplateName))
			{
				using (StreamReader streamReader = new StreamReader(stream))
				{
					// Reads the whole template in one pass, decoded as UTF-8 unless a byte order
					// mark indicates another encoding.
					return streamReader.ReadToEnd();
				}
			}
		}
	}
}
