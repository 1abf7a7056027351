/*
 * Collects the ad and Facebook services supported on the current platform, splits them into reward
 * and non-reward lists, and hands out one service per request. The constructor builds and orders
 * both lists once, and GetAdvertisementService then picks from the requested list, preferring a
 * ready service.
 */
using Advertisements.AdMob;
using Advertisements.AudienceNetwork;
using Advertisements.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdvertisementManager
{
    private List<IAdvertisementService> NonRewardServices = new List<IAdvertisementService>();
    private List<IAdvertisementService> RewardServices = new List<IAdvertisementService>();
    private IAdvertisementService _AdvertisementService;

    public AdvertisementManager()
    {
        var Services = new List<IAdvertisementService>();

        if (UnityadsAdvertisementService.IsSupported())
        {
            Services.Add(new UnityadsAdvertisementService());
        }

        if (WebAdvertisementService.IsSupported())
        {
            Services.Add(new WebAdvertisementService());
        }

        if (FacebookInviteService.IsSupported())
        {
            Services.Add(new FacebookInviteService());
        }

        if (FacebookLikeService.IsSupported())
        {
            Services.Add(new FacebookLikeService());
        }

        if (FacebookAudienceNetworkService.IsSupported())
        {
            Services.Add(new FacebookAudienceNetworkService());
        }

        if (AdMobAdvertisementService.IsSupported())
        {
            Services.Add(new AdMobAdvertisementService());
        }

        // Each service goes into exactly one list, decided by its own IsRewardService answer.
        foreach (var Service in Services)
        {
            if (Service.IsRewardService())
            {
                RewardServices.Add(Service);
            }
            else
            {
                NonRewardServices.Add(Service);
            }
        }

        // Shuffling by a random Guid and then ordering by GetIndex gives ascending index order,
        // while services with equal indexes keep the shuffled order because OrderBy is stable; for
        // indexes 1, 5 and 5, the index-1 service is always first and the two index-5 services
        // swap at random on each construction.
        RewardServices = RewardServices.OrderBy(e => Guid.NewGuid()).OrderBy(e => e.GetIndex()).ToList();
        NonRewardServices = NonRewardServices.OrderBy(e => Guid.NewGuid()).OrderBy(e => e.GetIndex()).ToList();
    }

    public bool HasSupportedService(bool Reward)
    {
        return (Reward && RewardServices.Count() > 0) || (!Reward && NonRewardServices.Count() > 0);
    }

    public IAdvertisementService GetAdvertisementService(bool Reward)
    {
        var Services = new List<IAdvertisementService>();

        if (Reward)
        {
            if (RewardServices.Count() > 0)
            {
                Services = RewardServices;
            }
        }
        else
        {
            if (NonRewardServices.Count() > 0)
            {
                Services = NonRewardServices;
            }
        }

        // With no service in the requested list this returns null; otherwise it returns the first
        // ready service in index order, falling back to the first service even when none reports
        // ready.
        if (HasSupportedService(Reward))
        {
            foreach (var Service in Services)
            {
                if (Service.IsReady())
                {
                    return Service;
                }
            }

            return Services.First();
        }

        return null;
    }
}
