/*
 * Builds object models from JSON by walking a Json.NET token reader by hand, with no
 * reflection-based deserializer. ToElement starts VisitElement on the root object. VisitElement
 * hands each nested object to the matching Visit method for actions, triggers, timers, setters,
 * conditions, parameters and requirements. Any scalar or typed value goes through
 * ReadAsComputedValue, which picks a model class from a leading "$type" property. Lazy elements
 * record where their object starts and skip their children; LoadLazyElement later reparses the
 * same text from that spot. The file also writes gzip-compressed JSON and turns a plain JObject
 * into an ElementState tree or view model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;

namespace WelneRel.Core.Models
{
	public static class Json
	{
		/// <summary>
		/// Shared instance used whenever a caller passes no options, and always by LoadLazyElement.
		/// LoadAggregators starts false, so aggregator children are skipped unless a caller
		/// supplies its own Options.
		/// </summary>
		public static readonly Options DefaultOptions = new Options();

		public class Options
		{
			/// <summary>
			/// When false, an element marked IsAggregator has its Inherits cleared and its
			/// Elements, Actions and Triggers arrays skipped.
			/// </summary>
			public bool LoadAggregators { get; set; }
		}

		/// <summary>
		/// Buffer size of the StreamWriter that ToStream wraps around the gzip stream.
		/// </summary>
		public const int BufferSize = 4096;

		/// <summary>
		/// Discriminator property name. Its string value names the concrete model class to build.
		/// </summary>
		const string TypeName = "$type";

		/// <summary>
		/// Reads exactly one value from the reader. Numbers, dates, bytes and booleans come back as
		/// the reader's boxed value, and strings come back interned. An object gives a typed value
		/// only when its first property is "$type" with a known name; any other object yields null
		/// but is still consumed. Any other token, such as a JSON null, leaves the result null.
		/// </summary>
		public static object ReadAsComputedValue(this JsonTextReader reader)
		{
			object value = null;
			if (reader.Read())
			{
				switch (reader.TokenType)
				{
					case JsonToken.Integer:
					case JsonToken.Float:
					case JsonToken.Date:
					case JsonToken.Bytes:
					case JsonToken.Boolean:
						value = reader.Value;
						break;

					case JsonToken.String:
						// Interning lets repeated strings across a large document share one
						// instance.
						value = Platform.String.Intern((string)reader.Value);
						break;

					case JsonToken.StartObject:
						// Depth of the StartObject token. Json.NET gives its matching EndObject
						// the same depth, which the drain loop below relies on.
						var depth = reader.Depth;
						// Only a "$type" in first position is honoured. An object with "$type"
						// later returns null.
						if (reader.Read() && reader.TokenType == JsonToken.PropertyName && (reader.Value as string) == TypeName)
						{
							switch (reader.ReadAsString())
							{
								// Assembly-qualified "Type, Assembly" names in the form Json.NET
								// writes for "$type". An unmatched name leaves value null.
								case "WelneRel.Core.Models.TargetValue, WelneRel.Core":
									var tv = new TargetValue();
									VisitTargetValue(reader, tv);
									value = tv;
									break;
								case "WelneRel.Core.Models.ExistsValue, WelneRel.Core":
									// ExistsValue is filled by the TargetValue visitor, so only
									// its Target property is read.
									var ev = new ExistsValue();
									VisitTargetValue(reader, ev);
									value = ev;
									break;
								case "WelneRel.Core.Models.ExpressionValue, WelneRel.Core":
									var expression = new ExpressionValue();
									VisitExpressionValue(reader, expression);
									value = expression;
									break;
								case "WelneRel.Core.Models.RandomValue, WelneRel.Core":
									var random = new RandomValue();
									VisitRandomValue(reader, random);
									value = random;
									break;
								case "WelneRel.Core.Models.StringValue, WelneRel.Core":
									var str = new StringValue();
									VisitStringValue(reader, str);
									value = str;
									break;
								case "WelneRel.Core.Models.GuidValue, WelneRel.Core":
									// These value types carry no properties here. Anything else in
									// their object is passed over by the drain loop.
									value = new GuidValue();
									break;
								case "WelneRel.Core.Models.SelfValue, WelneRel.Core":
									value = new SelfValue();
									break;
								case "WelneRel.Core.Models.NowValue, WelneRel.Core":
									value = new NowValue();
									break;
								case "WelneRel.Core.Models.AggregatorIdValue, WelneRel.Core":
									value = new AggregatorIdValue();
									break;
								case "WelneRel.Core.Models.IsRunningOnValue, WelneRel.Core":
									var lo = new IsRunningOnValue();
									VisitIsRunningOn(reader, lo);
									value = lo;
									break;
							}
						}
						// Consumes the rest of the object so the caller resumes after it. After a
						// visitor returns, the reader already sits on the object's EndObject at
						// the starting depth, and the loop ends at once. Otherwise it reads on.
						// For example, in {"$type":"...GuidValue...","X":{"a":1}} the inner
						// EndObject is one level deeper and is passed, and the outer one stops the
						// loop.
						while ((reader.TokenType != JsonToken.EndObject || reader.Depth > depth) && reader.Read())
						{

						}
						break;
				}
			}
			return value;
		}

		/// <summary>
		/// Reads the bytes as text through a StreamReader with its default encoding detection. No
		/// decompression happens here.
		/// </summary>
		public static Element ToElement(byte[] bytes, Options options = null)
		{
			using (var memory = new MemoryStream(bytes))
			using (var reader = new StreamReader(memory))
			{
				return ToElement(reader, options);
			}
		}

		public static Element ToElement(string json, Options options = null)
		{
			using (var reader = new StringReader(json))
			{
				return ToElement(reader, options);
			}
		}

		/// <summary>
		/// Expects the text to start with a JSON object. If it is empty or starts with anything
		/// else, an empty Element is returned instead of null.
		/// </summary>
		public static Element ToElement(TextReader textReader, Options options = null)
		{
			using (var reader = new JsonTextReader(textReader))
			{
				Element element = null;
				if (reader.Read() && reader.TokenType == JsonToken.StartObject)
				{
					if (options == null)
					{
						options = DefaultOptions;
					}
					// The reader is on the root StartObject, whose line and position VisitElement
					// captures for lazy loading.
					element = VisitElement(reader, options, false);
				}
				return element ?? new Element();
			}
		}

		/// <summary>
		/// Completes an element read earlier with IsLazy set. The text reader must start at the
		/// beginning of the same text that element came from, because the stored line and position
		/// are matched exactly. Only Elements, Actions and Triggers are replaced. Other properties
		/// keep their first-pass values, and DefaultOptions is used whatever options the first read
		/// had.
		/// </summary>
		public static void LoadLazyElement(Element element, TextReader textReader)
		{
			// Only elements skipped as lazy during a first pass have both coordinates set.
			if (!element.LineNumber.HasValue || !element.LinePosition.HasValue)
			{
				throw new Exception("No existing LineNumber/LinePosition found!");
			}

			using (var reader = new JsonTextReader(textReader))
			{
				// rewind to where we left off
				while ((element.LineNumber != reader.LineNumber || element.LinePosition != reader.LinePosition) && reader.Read()) { }

				// parse it now that we've expanded
				var latestElement = VisitElement(reader, DefaultOptions, parseLazy: true);
				if (latestElement != null)
				{
					element.Elements = latestElement.Elements;
					element.Actions = latestElement.Actions;
					element.Triggers = latestElement.Triggers;
				}
			}
		}

		/// <summary>
		/// Called with the reader on an object's StartObject. It returns once it reads an EndObject
		/// and never returns null. The element is created by the first recognised property.
		/// Properties not listed here have their scalar value consumed by the next loop pass and
		/// ignored. Order inside the object matters: "$type", "IsLazy" and "IsAggregator" only
		/// affect properties read after them.
		/// </summary>
		static Element VisitElement(JsonTextReader reader, Options options, bool parseLazy = false)
		{
			Element element = null;
			Resource resource = null;
			Queue queue = null;

			// Once set, each later child array is passed over with reader.Skip instead of parsed.
			bool shouldSkip = false;

			// Position of the StartObject token, which is where LoadLazyElement's rewind loop
			// stops.
			var startLineNumber = reader.LineNumber;
			var startLinePosition = reader.LinePosition;

			while (reader.Read() && reader.TokenType != JsonToken.EndObject)
			{
				if (reader.TokenType == JsonToken.PropertyName)
				{
					var propertyName = reader.Value as string;
					switch (propertyName)
					{
						case TypeName:
							// An unrecognised type name leaves the element as it is, or still
							// null.
							switch (propertyName = reader.ReadAsString())
							{
								case "WelneRel.Core.Resource, WelneRel.Core":
									// Replaces any element made by earlier properties, so values
									// read before "$type" are lost. "$type" must come first.
									element = resource = new Resource();
									break;
								case "WelneRel.Core.Queue, WelneRel.Core":
									element = queue = new Queue();
									break;
							}
							break;
						// skip parsing until requested to load lazy loaded elements
						case "IsLazy":
							CreateIfNull(ref element);
							element.IsLazy = reader.ReadAsBoolean().GetValueOrDefault();
							// With parseLazy false, a lazy element keeps only the scalars read so
							// far and its coordinates. With parseLazy true, this object's children
							// are parsed.
							if (!parseLazy && element.IsLazy)
							{
								shouldSkip = true;
								element.LineNumber = startLineNumber;
								element.LinePosition = startLinePosition;
							}
							break;
						// basic building blocks
						case "Id":
							CreateIfNull(ref element);
							element.Id = Platform.String.Intern(reader.ReadAsString());
							break;
						case "DataType":
							CreateIfNull(ref element);
							element.DataType = (DataType?)reader.ReadAsInt32();
							break;
						// hierarchy
						case "Inherits":
							CreateIfNull(ref element);
							element.Inherits = Platform.String.Intern(reader.ReadAsString());
							// Covers "IsAggregator" read before "Inherits". The IsAggregator case
							// covers the opposite order.
							if (element.IsAggregator && !options.LoadAggregators)
							{
								element.Inherits = null;
							}
							break;
						// properties
						case "IsAbstract":
							CreateIfNull(ref element);
							element.IsAbstract = reader.ReadAsBoolean().GetValueOrDefault();
							break;
						case "IsReadonly":
							CreateIfNull(ref element);
							element.IsReadonly = reader.ReadAsBoolean().GetValueOrDefault();
							break;
						case "IsTemporary":
							CreateIfNull(ref element);
							element.IsTemporary = reader.ReadAsBoolean().GetValueOrDefault();
							break;
						case "IsAggregator":
							CreateIfNull(ref element);
							element.IsAggregator = reader.ReadAsBoolean().GetValueOrDefault();
							if (element.IsAggregator && !options.LoadAggregators)
							{
								shouldSkip = true;
								element.Inherits = null;
							}
							break;
						case "IsRealtime":
							CreateIfNull(ref element);
							element.IsRealtime = reader.ReadAsBoolean().GetValueOrDefault();
							break;
						case "DisableEvents":
							CreateIfNull(ref element);
							element.DisableEvents = reader.ReadAsBoolean().GetValueOrDefault();
							break;
						case "IsIndexed":
							CreateIfNull(ref element);
							element.IsIndexed = reader.ReadAsBoolean().GetValueOrDefault();
							break;
						case "AggregatorId":
							CreateIfNull(ref element);
							element.AggregatorId = reader.ReadAsComputedValue();
							break;
						case "DisplayFormat":
							CreateIfNull(ref element);
							// A missing or null number becomes DisplayFormat zero.
							element.DisplayFormat = (DisplayFormat)reader.ReadAsInt32().GetValueOrDefault();
							break;
						case "Value":
							CreateIfNull(ref element);
							element.Value = reader.ReadAsComputedValue();
							break;
						case "Segment":
							CreateIfNull(ref element);
							element.Segment = reader.ReadAsString();
							break;
						case "Elements":
							CreateIfNull(ref element);
							// Reads array items up to EndArray. reader.Skip moves past a whole
							// child object, while parsing leaves the reader on its EndObject, so
							// either way the next Read lands after it.
							while (reader.Read() && reader.TokenType != JsonToken.EndArray)
							{
								if (reader.TokenType == JsonToken.StartObject)
								{
									if (shouldSkip)
									{
										reader.Skip();
									}
									else
									{
										// Nested calls use parseLazy false, so lazy descendants
										// stay deferred even while LoadLazyElement expands their
										// parent.
										element.Elements.Add(VisitElement(reader, options));
									}
								}
							}
							break;
						case "Actions":
							CreateIfNull(ref element);
							while (reader.Read() && reader.TokenType != JsonToken.EndArray)
							{
								if (reader.TokenType == JsonToken.StartObject)
								{
									if (shouldSkip)
									{
										reader.Skip();
									}
									else
									{
										var action = new Action();
										VisitAction(reader, action);
										element.Actions.Add(action);
									}
								}
							}
							break;
						case "Triggers":
							CreateIfNull(ref element);
							while (reader.Read() && reader.TokenType != JsonToken.EndArray)
							{
								if (reader.TokenType == JsonToken.StartObject)
								{
									if (shouldSkip)
									{
										reader.Skip();
									}
									else
									{
										var trigger = new Trigger();
										VisitTrigger(reader, trigger);
										element.Triggers.Add(trigger);
									}
								}
							}
							break;
						case "Min":
							// Resource-only properties are kept only when "$type" named Resource
							// earlier in the object. Otherwise the number is passed over by the
							// loop.
							if (resource != null)
							{
								resource.Min = reader.ReadAsInt32();
							}
							break;
						case "Max":
							if (resource != null)
							{
								resource.Max = reader.ReadAsInt32();
							}
							break;
						case "OutputRate":
							if (resource != null)
							{
								resource.OutputRate = reader.ReadAsInt32();
							}
							break;
						case "OutputMax":
							if (resource != null)
							{
								resource.OutputMax = reader.ReadAsInt32();
							}
							break;
						case "OutputDuration":
							if (resource != null)
							{
								// The string is turned into a TimeSpan by the ToTimeSpan
								// extension.
								resource.OutputDuration = reader.ReadAsString().ToTimeSpan();
							}
							break;
						case "NaturalDirection":
							if (resource != null)
							{
								// Unlike Limit, this uses .Value, so a JSON null here throws
								// InvalidOperationException.
								resource.NaturalDirection = (NaturalDirection)reader.ReadAsInt32().Value;
							}
							break;
						case "Type":
							// Queue-only properties need "$type" to have named Queue before them.
							if (queue != null)
							{
								queue.Type = (QueueType)reader.ReadAsInt32().Value;
							}
							break;
						case "Limit":
							if (queue != null)
							{
								queue.Limit = reader.ReadAsInt32().GetValueOrDefault();
							}
							break;
						case "ApplyType":
							if (queue != null)
							{
								queue.ApplyType = (ApplyType)reader.ReadAsInt32().Value;
							}
							break;
						case "NotificationType":
							if (queue != null)
							{
								queue.NotificationType = (NotificationType)reader.ReadAsInt32().Value;
							}
							break;
						case "Reason":
							if (queue != null)
							{
								queue.Reason = Platform.String.Intern(reader.ReadAsString());
							}
							break;
						case "NotificationsDisabled":
							if (queue != null)
							{
								queue.NotificationsDisabled = reader.ReadAsBoolean().GetValueOrDefault();
							}
							break;

					}
				}
			}
			return element ?? new Element();
		}

		/// <summary>
		/// Called with the reader on the action's StartObject. It fills the given Action until its
		/// EndObject. Each array property adds one item per object in the array, in array order.
		/// </summary>
		static void VisitAction(JsonTextReader reader, Action action)
		{
			while (reader.Read() && (reader.TokenType != JsonToken.EndObject))
			{
				if (reader.TokenType == JsonToken.PropertyName)
				{
					var propertyName = reader.Value as string;
					switch (propertyName)
					{
						case "Id":
							action.Id = Platform.String.Intern(reader.ReadAsString());
							break;
						case "IsDisabled":
							action.IsDisabled = reader.ReadAsBoolean().GetValueOrDefault();
							break;
						case "IsExternalOnly":
							action.IsExternalOnly = reader.ReadAsBoolean().GetValueOrDefault();
							break;
						case "Tracking":
							action.Tracking = (Tracking)reader.ReadAsInt32().GetValueOrDefault();
							break;
						case "TrackingId":
							action.TrackingId = Platform.String.Intern(reader.ReadAsString());
							break;
						case "Timer":
							// Reads the next token itself. Only an object creates a Timer, so a
							// JSON null leaves Timer unset.
							if (reader.Read() && reader.TokenType == JsonToken.StartObject)
							{
								var timer = new Timer();
								VisitTimer(reader, timer);
								action.Timer = timer;
							}
							break;
						case "Parameters":
							while (reader.Read() && reader.TokenType != JsonToken.EndArray)
							{
								if (reader.TokenType == JsonToken.StartObject)
								{
									var parameter = new Parameter();
									VisitParameter(reader, parameter);
									action.Parameters.Add(parameter);
								}
							}
							break;
						case "Requirements":
							while (reader.Read() && reader.TokenType != JsonToken.EndArray)
							{
								if (reader.TokenType == JsonToken.StartObject)
								{
									Requirement requirement = new Requirement();
									VisitRequirement(reader, requirement);
									action.Requirements.Add(requirement);
								}
							}
							break;
						case "Results":
							while (reader.Read() && reader.TokenType != JsonToken.EndArray)
							{
								if (reader.TokenType == JsonToken.StartObject)
								{
									// VisitSetter may return a ForEach or While, which carry their
									// own nested setters.
									action.Results.Add(VisitSetter(reader));
								}
							}
							break;
						case "Restrictions":
							while (reader.Read() && reader.TokenType != JsonToken.EndArray)
							{
								if (reader.TokenType == JsonToken.StartObject)
								{
									action.Restrictions.Add(VisitCondition(reader));
								}
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Same reading pattern as VisitAction, for a trigger's id, disabled flag, results and
		/// restrictions.
		/// </summary>
		static void VisitTrigger(JsonTextReader reader, Trigger trigger)
		{
			while (reader.Read() && (reader.TokenType != JsonToken.EndObject))
			{
				if (reader.TokenType == JsonToken.PropertyName)
				{
					var propertyName = reader.Value as string;
					switch (propertyName)
					{
						case "Id":
							trigger.Id = Platform.String.Intern(reader.ReadAsString());
							break;
						case "IsDisabled":
							trigger.IsDisabled = reader.ReadAsBoolean().GetValueOrDefault();
							break;
						case "Results":
							while (reader.Read() && reader.TokenType != JsonToken.EndArray)
							{
								if (reader.TokenType == JsonToken.StartObject)
								{
									trigger.Results.Add(VisitSetter(reader));
								}
							}
							break;
						case "Restrictions":
							while (reader.Read() && reader.TokenType != JsonToken.EndArray)
							{
								if (reader.TokenType == JsonToken.StartObject)
								{
									trigger.Restrictions.Add(VisitCondition(reader));
								}
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Target and Duration are computed values, so each may be a literal or a typed value
		/// object.
		/// </summary>
		static void VisitTimer(JsonTextReader reader, Timer timer)
		{
			while (reader.Read() && reader.TokenType != JsonToken.EndObject)
			{
				if (reader.TokenType == JsonToken.PropertyName)
				{
					var propertyName = reader.Value as string;
					switch (propertyName)
					{
						case "Target":
							timer.Target = reader.ReadAsComputedValue();
							break;
						case "Duration":
							timer.Duration = reader.ReadAsComputedValue();
							break;
						case "Parameters":
							while (reader.Read() && reader.TokenType != JsonToken.EndArray)
							{
								if (reader.TokenType == JsonToken.StartObject)
								{
									var parameter = new Parameter();
									VisitParameter(reader, parameter);
									timer.Parameters.Add(parameter);
								}
							}
							break;
						case "Results":
							while (reader.Read() && reader.TokenType != JsonToken.EndArray)
							{
								if (reader.TokenType == JsonToken.StartObject)
								{
									timer.Results.Add(VisitSetter(reader));
								}
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Builds a plain Setter, or a ForEach or While when "$type" names one. "$type" must
		/// precede other properties or they are lost to the replacement. If no property is
		/// recognised, an empty Setter is returned.
		/// </summary>
		static Setter VisitSetter(JsonTextReader reader)
		{
			Setter setter = null;
			while (reader.Read() && reader.TokenType != JsonToken.EndObject)
			{
				if (reader.TokenType == JsonToken.PropertyName)
				{
					var propertyName = reader.Value as string;
					switch (propertyName)
					{
						case TypeName:
							switch (propertyName = reader.ReadAsString())
							{
								case "WelneRel.Core.ForEach, WelneRel.Core":
									setter = new ForEach();
									break;
								case "WelneRel.Core.While, WelneRel.Core":
									setter = new While();
									break;
							}
							break;
						case "AggregatorPath":
							CreateIfNull(ref setter);
							setter.AggregatorPath = reader.ReadAsComputedValue();
							break;
						case "DataType":
							CreateIfNull(ref setter);
							setter.DataType = (DataType?)reader.ReadAsInt32();
							break;
						case "ExternalId":
							CreateIfNull(ref setter);
							setter.ExternalId = reader.ReadAsComputedValue();
							break;
						case "Id":
							CreateIfNull(ref setter);
							setter.Id = Platform.String.Intern(reader.ReadAsString());
							break;
						case "Operation":
							CreateIfNull(ref setter);
							setter.Operation = (Operation)reader.ReadAsInt32().GetValueOrDefault();
							break;
						case "SetId":
							CreateIfNull(ref setter);
							setter.SetId = reader.ReadAsComputedValue();
							break;
						case "Target":
							CreateIfNull(ref setter);
							setter.Target = reader.ReadAsComputedValue();
							break;
						case "Value":
							CreateIfNull(ref setter);
							setter.Value = reader.ReadAsComputedValue();
							break;
						case "Restrictions":
							CreateIfNull(ref setter);
							while (reader.Read() && reader.TokenType != JsonToken.EndArray)
							{
								if (reader.TokenType == JsonToken.StartObject)
								{
									setter.Restrictions.Add(VisitCondition(reader));
								}
							}
							break;
						case "Setters":
							// The casts are taken once, when the array starts. Nested setters are
							// kept only if "$type" was already read. Otherwise each nested object
							// is skipped whole.
							var forEach = setter as ForEach;
							var while_ = setter as While;
							while (reader.Read() && reader.TokenType != JsonToken.EndArray)
							{
								if (reader.TokenType == JsonToken.StartObject)
								{
									if (forEach != null)
									{
										forEach.Setters.Add(VisitSetter(reader));
									}
									else if (while_ != null)
									{
										while_.Setters.Add(VisitSetter(reader));
									}
									else
									{
										reader.Skip();
									}
								}
							}
							break;
					}
				}
			}
			return setter ?? new Setter();
		}

		/// <summary>
		/// Reads a condition; only "WelneRel.Core.Or, WelneRel.Core" gives a subtype, and it must come before
		/// the other properties.
		/// </summary>
		static Condition VisitCondition(JsonTextReader reader)
		{
			Condition condition = null;
			while (reader.Read() && reader.TokenType != JsonToken.EndObject)
			{
				if (reader.TokenType == JsonToken.PropertyName)
				{
					var propertyName = reader.Value as string;
					switch (propertyName)
					{
						case TypeName:
							if ((propertyName = reader.ReadAsString()) == "WelneRel.Core.Or, WelneRel.Core")
							{
								condition = new Or();
							}
							break;
						case "Comparison":
							CreateIfNull(ref condition);
							// .Value makes a JSON null throw InvalidOperationException here.
							condition.Comparison = (Comparison)reader.ReadAsInt32().Value;
							break;
						case "Reason":
							CreateIfNull(ref condition);
							condition.Reason = Platform.String.Intern(reader.ReadAsString());
							break;
						case "Target":
							CreateIfNull(ref condition);
							condition.Target = reader.ReadAsComputedValue();
							break;
						case "Value":
							CreateIfNull(ref condition);
							condition.Value = reader.ReadAsComputedValue();
							break;
						case "Conditions":
							// Nested conditions are kept only under an Or. Inside a plain
							// Condition they are skipped whole.
							var or = condition as Or;
							while (reader.Read() && reader.TokenType != JsonToken.EndArray)
							{
								if (reader.TokenType == JsonToken.StartObject)
								{
									if (or != null)
									{
										or.Conditions.Add(VisitCondition(reader));
									}
									else
									{
										reader.Skip();
									}
								}
							}
							break;
					}
				}
			}
			return condition ?? new Condition();
		}

		/// <summary>
		/// Fills a parameter from its object until EndObject. Missing numbers and booleans fall
		/// back to zero or false through GetValueOrDefault.
		/// </summary>
		static void VisitParameter(JsonTextReader reader, Parameter parameter)
		{
			while (reader.Read() && reader.TokenType != JsonToken.EndObject)
			{
				if (reader.TokenType == JsonToken.PropertyName)
				{
					var propertyName = reader.Value as string;
					switch (propertyName)
					{
						case "Id":
							parameter.Id = Platform.String.Intern(reader.ReadAsString());
							break;
						case "DataType":
							parameter.DataType = (DataType?)reader.ReadAsInt32();
							break;
						case "Value":
							parameter.Value = reader.ReadAsComputedValue();
							break;
						case "UniqueId":
							parameter.UniqueId = Platform.String.Intern(reader.ReadAsString());
							break;
						case "UniquePath":
							parameter.UniquePath = Platform.String.Intern(reader.ReadAsString());
							break;
						case "CurseWords":
							parameter.CurseWords = (CurseWordFilter)reader.ReadAsInt32().GetValueOrDefault();
							break;
						case "IsInAppPurchase":
							parameter.IsInAppPurchase = reader.ReadAsBoolean().GetValueOrDefault();
							break;
						case "Reason":
							parameter.Reason = Platform.String.Intern(reader.ReadAsString());
							break;
					}
				}
			}
		}

		/// <summary>
		/// Fills a requirement. CancelAction defaults to zero when the number is null.
		/// </summary>
		static void VisitRequirement(JsonTextReader reader, Requirement requirement)
		{
			while (reader.Read() && reader.TokenType != JsonToken.EndObject)
			{
				if (reader.TokenType == JsonToken.PropertyName)
				{
					var propertyName = reader.Value as string;
					switch (propertyName)
					{
						case "Reason":
							requirement.Reason = Platform.String.Intern(reader.ReadAsString());
							break;
						case "Target":
							requirement.Target = reader.ReadAsComputedValue();
							break;
						case "Value":
							requirement.Value = reader.ReadAsComputedValue();
							break;
						case "CancelAction":
							requirement.CancelAction = (CancelAction)reader.ReadAsInt32().GetValueOrDefault();
							break;
					}
				}
			}
		}

		/// <summary>
		/// Reads only "Target", whose value may itself be another typed value. Nesting works
		/// because each inner ReadAsComputedValue consumes its whole object. The reader stops on
		/// this object's EndObject for the caller's drain loop.
		/// </summary>
		static void VisitTargetValue(JsonTextReader reader, TargetValue target)
		{
			while (reader.Read() && reader.TokenType != JsonToken.EndObject)
			{
				if (reader.TokenType == JsonToken.PropertyName)
				{
					var propertyName = reader.Value as string;
					if (propertyName == "Target")
					{
						target.Target = reader.ReadAsComputedValue();
					}
				}
			}
		}

		/// <summary>
		/// Body is kept as read, without interning.
		/// </summary>
		static void VisitExpressionValue(JsonTextReader reader, ExpressionValue expression)
		{
			while (reader.Read() && reader.TokenType != JsonToken.EndObject)
			{
				if (reader.TokenType == JsonToken.PropertyName)
				{
					var propertyName = reader.Value as string;
					if (propertyName == "Body")
					{
						expression.Body = reader.ReadAsString();
					}
				}
			}
		}

		/// <summary>
		/// Each bound is a computed value, so it may be a literal or a typed value object.
		/// </summary>
		static void VisitRandomValue(JsonTextReader reader, RandomValue random)
		{
			while (reader.Read() && reader.TokenType != JsonToken.EndObject)
			{
				if (reader.TokenType == JsonToken.PropertyName)
				{
					var propertyName = reader.Value as string;
					if (propertyName == "MinValue")
					{
						random.MinValue = reader.ReadAsComputedValue();
					}
					else if (propertyName == "MaxValue")
					{
						random.MaxValue = reader.ReadAsComputedValue();
					}
				}
			}
		}

		/// <summary>
		/// Format is stored without interning. The four arguments are computed values, and Culture
		/// defaults to zero.
		/// </summary>
		static void VisitStringValue(JsonTextReader reader, StringValue str)
		{
			while (reader.Read() && reader.TokenType != JsonToken.EndObject)
			{
				if (reader.TokenType == JsonToken.PropertyName)
				{
					var propertyName = reader.Value as string;
					switch (propertyName)
					{
						case "Format":
							str.Format = reader.ReadAsString();
							break;
						case "Argument1":
							str.Argument1 = reader.ReadAsComputedValue();
							break;
						case "Argument2":
							str.Argument2 = reader.ReadAsComputedValue();
							break;
						case "Argument3":
							str.Argument3 = reader.ReadAsComputedValue();
							break;
						case "Argument4":
							str.Argument4 = reader.ReadAsComputedValue();
							break;
						case "Culture":
							str.Culture = (CultureFormat)reader.ReadAsInt32().GetValueOrDefault();
							break;
					}
				}
			}
		}

		/// <summary>
		/// Location is read as an int and defaults to zero when null.
		/// </summary>
		static void VisitIsRunningOn(JsonTextReader reader, IsRunningOnValue running)
		{
			while (reader.Read() && reader.TokenType != JsonToken.EndObject)
			{
				if (reader.TokenType == JsonToken.PropertyName)
				{
					var propertyName = reader.Value as string;
					if (propertyName == "Location")
					{
						running.Location = (Location)reader.ReadAsInt32().GetValueOrDefault();
					}
				}
			}
		}

		/// <summary>
		/// A ref argument must match the parameter type exactly, which is why there is one overload
		/// per local type.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		static void CreateIfNull(ref Element element)
		{
			if (element == null)
			{
				element = new Element();
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		static void CreateIfNull(ref Setter setter)
		{
			if (setter == null)
			{
				setter = new Setter();
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		static void CreateIfNull(ref Condition condition)
		{
			if (condition == null)
			{
				condition = new Condition();
			}
		}

		/// <summary>
		/// Gzip-compresses an embedded resource into a new MemoryStream. The stream is not rewound,
		/// so callers must seek to the start before reading. GetManifestResourceStream returns null
		/// for an unknown name, which makes CopyTo throw.
		/// </summary>
		public static MemoryStream LoadCompressed(Assembly assembly, string fileName)
		{
			var memory = new MemoryStream();
			using (var stream = assembly.GetManifestResourceStream(fileName))
			using (var zipStream = new GZipStream(memory, CompressionMode.Compress, leaveOpen: true))
			{
				stream.CopyTo(zipStream);
			}
			return memory;
		}

		/// <summary>
		/// Returns the gzip-compressed JSON that ToStream produces.
		/// </summary>
		public static byte[] ToBytes(Element element)
		{
			using (var stream = ToStream(element))
			{
				return stream.ToArray();
			}
		}

		/// <summary>
		/// Serializes the element as UTF-8 JSON through the shared serializer settings and
		/// gzip-compresses it.
		/// </summary>
		public static MemoryStream ToStream(Element element)
		{
			var serializer = JsonConstants.CreateSerializer();
			var memory = new MemoryStream();
			// The writer is disposed before the gzip stream, which flushes buffered text into it.
			// The gzip stream's disposal then writes its footer. In the other order the output
			// would be cut short.
			using (var zipStream = new GZipStream(memory, CompressionMode.Compress, leaveOpen: true))
			using (var stream = new StreamWriter(zipStream, System.Text.Encoding.UTF8, BufferSize, leaveOpen: true))
			{
				serializer.Serialize(stream, element, typeof(Element));
			}
			// Rewound so callers can read or copy from the start.
			memory.Seek(0, SeekOrigin.Begin);
			return memory;
		}

		/// <summary>
		/// Handles a simpler shape than ToElement. "Id" and "Value" are read directly. Every other
		/// property whose value is an object becomes a child state, and any other property is
		/// ignored. Every state in the tree, children included, is marked to look up its display
		/// format.
		/// </summary>
		public static ElementState ToState(JObject obj)
		{
			var root = new ElementState
			{
				ShouldLookupDisplayFormat = true
			};
			foreach (var child in obj.Children().OfType<JProperty>())
			{
				if (child.Name == "Id")
				{
					root.Id = Platform.String.Intern(child.Value.Value<string>());
				}
				else if (child.Name == "Value")
				{
					var value = child.Value;
					if (value != null)
					{
						// Floats are stored as int as well, so any fraction is lost. Each branch
						// also sets DataType to match the stored value.
						if (value.Type == JTokenType.Integer || value.Type == JTokenType.Float)
						{
							root.Value = value.Value<int>();
							root.DataType = DataType.Integer;
						}
						else if (value.Type == JTokenType.Date)
						{
							root.Value = value.Value<DateTime>();
							root.DataType = DataType.DateTime;
						}
						else if (value.Type == JTokenType.TimeSpan)
						{
							root.Value = value.Value<TimeSpan>();
							root.DataType = DataType.Time;
						}
						else if (value.Type == JTokenType.Boolean)
						{
							root.Value = value.Value<bool>();
							root.DataType = DataType.Bool;
						}
						else
						{
							root.Value = value.Value<string>();
							root.DataType = DataType.String;
						}
					}
				}
				else
				{
					if (child.Value is JObject element)
					{
						var state = ToState(element);
						// The property name becomes the child's Id and overrides any "Id" inside
						// the child object.
						state.Id = Platform.String.Intern(child.Name);
						// The list is created only when a child exists, so leaf states keep a null
						// Elements.
						if (root.Elements == null)
						{
							root.Elements = new List<ElementState>(1);
						}
						root.Elements.Add(state);
					}
				}
			}
			return root;
		}

		/// <summary>
		/// Needs a GameViewModel registered in ServiceContainer. The state is built by ToState
		/// before the view model wraps it.
		/// </summary>
		public static ViewModels.ElementViewModel ToViewModel(this JObject obj)
		{
			var g = ServiceContainer.Resolve<GameViewModel>();
			var state = ToState(obj);
			return new ViewModels.ElementViewModel(g, null, state, null);
		}
	}
}
