/*
 * Registers the profile, licence, cache and settings services with Autofac.
 */
using Autofac;
using RalleRo.Services;
using QuasaNex.Interface;

namespace RalleRo
{
	public class RalleRoActionModule : Module
	{
		protected override void Load(ContainerBuilder builder)
		{
			builder.RegisterType<RalleRoProfile>().As<IRalleRoProfiles>();
			// Cache and settings are single shared instances, so every consumer sees the same
			// cached entries. Profile and licence keep Autofac's default of a new instance per
			// resolve.
			builder.RegisterType<DbCacheService>().As<IDbCacheService>().AsImplementedInterfaces().SingleInstance();
			builder.RegisterType<AppDbSettingsService>().As<IAppDbSettingsService>().AsImplementedInterfaces().SingleInstance();
			builder.RegisterType<RalleRoLicense>().As<IRalleRoLicense>();
		}
	}
}
